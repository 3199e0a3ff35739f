/*
 * Keeps the first awakened T as the instance and carries its root across scene loads, while later
 * copies destroy their own GameObject during Awake.
 */
using UnityEngine;

public abstract class CustomUnitySingletonPersistent<T> : MonoBehaviour
    where T : Component {
    
    protected static T _instance;

	public static T Instance {
		get {
            // Outside play mode with nothing registered, this searches the scene for a T on each
            // call instead.
            return !Application.isPlaying && !hasInstance ? FindObjectOfType<T>() : _instance;
		}
	}

    public static bool hasInstance =false;

    protected CustomUnitySingletonPersistent() {
    }


    protected void Awake() {
        if (!hasInstance) {
            _instance = this as T;
            hasInstance = true;
            DontDestroyOnLoad(transform.root.gameObject);
            if (enabled) CustomAwake();
        }
        else {
            DestroyImmediate(gameObject);
        }
    }

    protected virtual void CustomAwake() { }

    protected virtual void Start() {

    }
}
