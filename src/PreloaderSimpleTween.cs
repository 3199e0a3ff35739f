/*
 * Plays the logo tween and, two seconds after its completion callback fires, moves on to the next
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreloaderSimpleTween : MonoBehaviour
{
	public GameObject logo;

	void Start()
	{
		Utils.playTween(logo, true, (gObject) => {
			Invoke("endAnimation", 2f);
		});
	}

	void endAnimation()
	{
		TransitionManager.Instance.nextScene();
	}

}
