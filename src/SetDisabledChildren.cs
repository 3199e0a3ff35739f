/*
 * In Awake, passes the listed GameObjects to Utils.SetActive with false.
 */
using UnityEngine;

public class SetDisabledChildren : MonoBehaviour {
    public GameObject[] childrenGameObjects;

    void Awake()
    {
        Utils.SetActive(childrenGameObjects, false);
    }
}
