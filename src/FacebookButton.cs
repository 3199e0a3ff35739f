/*
 * Button that, after the base click handling, asks SocialManager to like the page while the
 * component is enabled.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class FacebookButton : BaseUIButtonScript
{
    protected override void OnClick()
    {
		base.OnClick ();
        if(enabled) {            
            PersistentLocalSingleton<SocialManager>.Instance.likePage();
        }
    }
}
