/*
 * Button that runs the base click handling and then opens url, but only while the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonGotoUrl : BaseUIButtonScript
{
    public string url;

    protected override void OnClick()
    {
        base.OnClick();

        if(enabled) {
            Utils.OpenURL(url);
        }
    }
}
