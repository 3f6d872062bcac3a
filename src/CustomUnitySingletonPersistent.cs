using UnityEngine;

public class CustomUnitySingletonPersistent<T> : MonoBehaviour where T : Component {
	protected static T _instance;
	public static bool hasInstance = false;

	public static T Instance {
		get {
			// Finds an existing component in the loaded scenes. If there is none, it creates one
			// on a hidden object that is not saved.
			if (_instance == null) {
				// Search for an existing instance
				_instance = FindObjectOfType<T>();

				// If there is none create a new one
				if (_instance == null) {
					var singletonObject = new GameObject();
					singletonObject.hideFlags = HideFlags.HideAndDontSave;
					_instance = singletonObject.AddComponent<T>();
					// hasInstance is set only for an instance created here, not for one that was
					// found or set in Awake.
					hasInstance = true;
				}
			}

			return _instance;
		}
	}

	/// <summary>
	/// The first copy survives scene loads. Any later copy destroys its whole GameObject at once,
	/// other components included.
	/// </summary>
	public virtual void Awake() {
        // Set instance to be this script if it is not already set.
        DontDestroyOnLoad (gameObject);
        if (_instance == null) {
            _instance = this as T;
            CustomAwake();
        } else {
            DestroyImmediate (gameObject);
        }
	}
	
	protected virtual void CustomAwake() {}
}
