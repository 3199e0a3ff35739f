/*
 * Button that plays the named audio clip on click, but only if an AudioController instance already
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : BaseUIButtonScript
{

    public string audioClip = "Click";

    protected override void OnClick() {
        base.OnClick();

        if(SingletonMonoBehaviour<AudioController>.DoesInstanceExist()) {
                AudioController.Play(audioClip);    
        }
    }
}
