/*
 * A scene-level singleton base. The first instance to wake becomes Instance and gets CustomAwake;
 * later copies stay alive but are never registered or initialised.
 */
using UnityEngine;

public class CustomUnitySingleton<T> : MonoBehaviour where T : Component {
	protected static T _instance;
	public static bool hasInstance = false;

	public static T Instance {
		get {
			return _instance;
		}
	}

    public virtual void Awake() {
        if (_instance == null) {
            _instance = this as T;
            hasInstance = true;
            CustomAwake();
        }
    }
    
	protected virtual void CustomAwake() {}

	void OnDestroy () {
		// Only the copy that holds the instance releases it.
		if (_instance == this) {
			_instance = null;
			hasInstance = false;
		}
	}
}
