/*
 * Plays the configured audio ID when enabled and stops it with a 0.4 argument when disabled; a
 * null or empty ID skips both calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayMusicOnEnable : MonoBehaviour {

	public string audioID;

	private void OnEnable() {
		if(!string.IsNullOrEmpty(audioID)) {
			AudioController.Play(audioID);
		}
	}

	private void OnDisable() {
		if(!string.IsNullOrEmpty(audioID)) {
			AudioController.Stop(audioID, 0.4f);
		}
	}

}
