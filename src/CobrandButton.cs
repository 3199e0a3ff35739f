/*
 * Button whose Image reflects WebManager's current cobrand. The Image is shown only on web or in
 * the editor, and only when that cobrand has a sprite name. Its sprite is taken from the sprites
 * list. Clicking reports a cobrand click to WebManager on web or in the editor. Outside play mode
 * the sprite is refreshed every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CobrandButton : BaseUIButtonScript
{
	public CobrandImage[] sprites;

	private void Awake ()
	{
		changeSprite ();
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		if (GameManager.isWebPlatformOrEditor) {
			CustomUnitySingletonPersistent<WebManager>.Instance.cobrandClick ();
		}

	}

	private void Update ()
	{
		if (!Application.isPlaying) {
			if (GameManager.isWebPlatformOrEditor) {
				changeSprite ();
			}
		}
	}
	private void changeSprite ()
	{
		// The cobrand enum value is used as an index into WebManager.cobrandSpriteName.
		gameObject.GetComponent<Image> ().enabled = (!string.IsNullOrEmpty (WebManager.cobrandSpriteName [(int)CustomUnitySingletonPersistent<WebManager>.Instance.cobrand]) && GameManager.isWebPlatformOrEditor);
		if (sprites.Length > 0) {
			// The index is capped at the last entry. Example: cobrand 5 with 3 sprites uses
			// sprites[2].
			gameObject.GetComponent<Image> ().sprite = sprites [
				Mathf.Min ((int)CustomUnitySingletonPersistent<WebManager>.Instance.cobrand, sprites.Length - 1)].sprite;	
		}
	}

	[Serializable]
	public class CobrandImage
	{
		public string name;
		public Sprite sprite;
	}
}
