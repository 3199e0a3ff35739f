/*
 * A Play click moves to the next scene through TransitionManager.
 */
using UnityEngine;

public class WebPreloader : MonoBehaviour
{
	public void clickPlay ()
    {
		CustomUnitySingletonPersistent<TransitionManager>.Instance.nextScene();
    }
}
