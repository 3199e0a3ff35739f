/*
 * Button that sends the UserInterface to the assigned panel on click, without calling the base
 * click handling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickToPanel : BaseUIButtonScript
{
    public GameObject panel;

    protected override void OnClick()
    {
        if(panel != null) {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(panel);
        }
    }
}
