/*
 * At Start, keeps the object active only on mobile when hideOnWeb is true, or only off mobile when
 * it is false.
 */
using UnityEngine;

public class ButtonHidePlatform : MonoBehaviour {

    public bool hideOnWeb = true;

    private void Start() {
        gameObject.SetActive(!((hideOnWeb && GameManager.isMobilePlatform == false) ||
        (!hideOnWeb && GameManager.isMobilePlatform == true)));
    }

}
