/*
 * Plays the frame animation, then the tween on the same object, and moves on to the next scene
 * only after both have finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleAnimationPreloader : MonoBehaviour {



    public FramesAnimationUI animationObject;

    void Start()
    {
        animationObject.play(true, () => {

			Utils.playTween(animationObject.gameObject, true, (gObject) => {
				TransitionManager.Instance.nextScene();
			});

        });


    }
}
