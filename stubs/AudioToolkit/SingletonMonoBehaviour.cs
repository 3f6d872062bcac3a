// Stand-in for Audio Toolkit's SingletonMonoBehaviour: the component of type T that is awake.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T> {
	static T instance;

	protected static T Instance { get { return instance; } }

	public static bool DoesInstanceExist() {
		return instance != null;
	}

	protected virtual void Awake() {
		instance = (T)this;
	}

	protected virtual void OnDestroy() {
		if (instance == this)
			instance = null;
	}
}
