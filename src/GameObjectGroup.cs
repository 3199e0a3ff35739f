/*
 * Holds an optional index into a list of objects. Setting the index passes the array and the index
 * to Utils.SetActive. currentObject returns the object at a non-negative index, or null.
 */
using UnityEngine;

public class GameObjectGroup : MonoBehaviour {

    public GameObject[] gameObjects;

    private int? _index = null;

    [SerializeField]
    private int startIndex = -1;

    public int? index {
        get {
            return _index;
        }
        set {
            _index = value;

            Utils.SetActive(gameObjects, true, _index);
        }
    }

    public GameObject currentObject {
        get {
            // A null or negative index gives null. A non-negative index is used as it is.
            return (_index != null && _index >= 0) ? gameObjects[(int)_index] : null;
        }
    }

    private void Awake() {
        if(startIndex >= 0 && startIndex < gameObjects.Length) {
            index = startIndex;
        }
    }
}
