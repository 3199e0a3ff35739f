using UnityEngine;

/// <summary>
/// Inherit from this base class to create a singleton.
/// e.g. public class MyClassName : Singleton<MyClassName> {}
/// </summary>

public abstract class PersistentLocalSingleton<T> : MonoBehaviour where T : Component {
    protected static T _instance;
    public static bool hasInstance;

    /// <summary>
    /// Access singleton instance through this propriety.
    /// </summary>
    public static T Instance {
        get {
            // The object cast makes this a plain reference check, so a destroyed instance still
            // counts as set and is not searched for again.
            if ((object)_instance == null) {
                _instance = FindObjectOfType<T>();
            }

            return _instance;
        }
    }


    void Awake() {
        DontDestroyOnLoad(transform.root.gameObject);
        // Instance may have found this object already, before its Awake.
        if (_instance == null || _instance == this) {
            _instance = this as T;
            hasInstance = true;
            CustomAwake();
            // CustomStart waits for local data and is skipped if the component was disabled by
            // then.
            CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() => {
                if (this.enabled) {
                    CustomStart();
                }
            });
        }
        else {
            DestroyImmediate(gameObject);
        }
    }

    protected virtual void CustomAwake() {

    }
    protected virtual void CustomStart() {

    }
    protected virtual void Start() {

    }


    protected void OnDestroy() {
        // Duplicates removed in Awake never run CustomDestroy.
        if (_instance == this) {
            CustomDestroy();
        }
    }

    protected virtual void CustomDestroy() {

    }
}
