using UnityEngine;

public abstract class CustomUnitySingleton<T> : MonoBehaviour
    where T : Component {

    protected static T _instance;
    public static T Instance {
        get {
            // ReferenceEquals skips Unity's null override, so a destroyed instance is still
            // returned until OnDestroy clears it.
            if (ReferenceEquals(_instance, null))
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
    public static bool hasInstance = false;

    protected CustomUnitySingleton() {
    }


    private void Awake() {
        // Only the first object registers, or the one Instance found before its Awake. Later ones
        // stay alive but unregistered.
        if (_instance == null || _instance == this) {
            _instance = this as T;
            hasInstance = true;
            if (enabled) CustomAwake();
        }
    }

    protected virtual void CustomAwake() { }

    protected virtual void Start() {

    }

    void OnDestroy()
    {
        CustomOnDestroy();
        // Lets Instance search the scene again once the registered object is gone.
        if (_instance == this) {
            _instance = null;
            hasInstance = false;
        }
    }

    protected virtual void CustomOnDestroy() { }
}
