/*
 * Sets the object's world rotation to one of two Euler presets, depending on whether the screen is
 * wider than tall, and checks again whenever the screen size changes, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateOnPortrait : MonoBehaviour {

	public Vector3 landscapeEuler = new Vector3(0, 0, 0);
	public Vector3 portraitEuler = new Vector3(0, 0, 90);

	private int cacheWidth;
	private int cacheHeight;

	void OnEnable()
	{
		cacheWidth = Screen.width;
		cacheHeight = Screen.height;

		rotate();
	}

	public void rotate()
	{
		// A square screen counts as portrait.
		if( Screen.width > Screen.height )
			transform.eulerAngles = landscapeEuler;
		else
			transform.eulerAngles = portraitEuler;
	}

	// Update is called once per frame
	void Update() 
	{
		// Rotation is reapplied only on a size change, so a rotation set elsewhere stays until the
		// screen size next changes.
		if( cacheWidth != Screen.width || cacheHeight != Screen.height )
		{
			cacheWidth = Screen.width;
			cacheHeight = Screen.height;

			rotate();
		}
	}
}
