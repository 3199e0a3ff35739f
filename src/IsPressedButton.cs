/*
 * Button that tracks whether a pointer is currently held down on it, through isPressed. Presses
 * and releases count only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IsPressedButton : BaseUIButtonScript {

    internal bool isPressed = false;

    /// <summary>
    /// Clearing on enable and on disable keeps a press from staying set when a release is missed
    /// while inactive.
    /// </summary>
    private void OnEnable() {
        isPressed = false;
    }

    private void OnDisable() {
        isPressed = false;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (enabled)
            isPressed = true;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (enabled)
            isPressed = false;
    }
}
