/*
 * Keeps a list of objects active or inactive in step with this component. They follow
 * enableGameObjects while the component is enabled and take the opposite state while it is
 * disabled.
 */
using UnityEngine;

public class EnableGameObjects : MonoBehaviour {

    public GameObject[] gObjects;

    public bool enableGameObjects = true;

    protected void Awake() {
        // Awake also runs for a component that starts disabled, so the opposite state is applied
        // then too, before any OnEnable or OnDisable.
        if (enabled) {
            Utils.SetActive(gObjects, enableGameObjects);
        } else {
            Utils.SetActive(gObjects, !enableGameObjects);
        }
    }

    protected void OnEnable() {            
        Utils.SetActive(gObjects, enableGameObjects);
    }

    protected void OnDisable() {
        Utils.SetActive(gObjects, !enableGameObjects);
    }
}
