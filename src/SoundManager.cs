/*
 * Keeps the music and sound categories of AudioController in step with the volumes stored in
 * BaseDataManager's persistentObject. The volume properties write through to both places.
 * pauseAllMusic and restoreMusic mute and unmute without changing the stored values.
 */
using UnityEngine;

public class SoundManager : CustomUnitySingletonPersistent<SoundManager>{

	private const string startMusicName = "AmbientTrack";
	private const string musicCategoryName = "AmbientMusic";
	private const string soundCategoryName = "Sound";

	/// <summary>
	/// Set by pauseAllMusic and cleared by restoreMusic. It guards restoreMusic, so a restore with
	/// no prior pause changes nothing.
	/// </summary>
	internal bool isPaused;

	//Change Sound when is Muted (Audio Listener Pause)
	public void pauseAllMusic(){
		isPaused = true;
		AudioController.SetCategoryVolume (musicCategoryName, 0);
		AudioController.SetCategoryVolume (soundCategoryName, 0);
	}
	//Change Sound Back from the Mute (Audio Listener Resume)
	public void restoreMusic(){
		if (isPaused) {
			isPaused = false;
			// Reapplies the persisted volumes, which the mute never overwrote; for example, a
			// stored music volume of 0.6 puts the category back at 0.6.
			AudioController.SetCategoryVolume(musicCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume);
			AudioController.SetCategoryVolume(soundCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume);
		}
	}

	#region Music and Sound Volumes 
	public float musicVolume{
		get{
			return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume;
		}
		set{
			CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume = value;
			AudioController.SetCategoryVolume (musicCategoryName, value);
			// Any music volume write, even 0, starts the ambient track if it is not already
			// playing.
			if (!AudioController.IsPlaying (startMusicName)) {
				AudioController.PlayMusic(startMusicName);
			}
		}
	}

	public float soundVolume{
		get{
			return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume;
		}
		set{
			CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume = value;
			AudioController.SetCategoryVolume (soundCategoryName, value);
		}
	}

	//Volume functions
	public bool musicEnabled{
		get{
			// Only values above 0.1 count as enabled, so a stored 0.05 reads false. The setter
			// writes just 1 or 0 through musicVolume, which also persists it.
			return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume > 0.1f;
		}
		set{
			musicVolume = value ? 1 : 0;
		}
	}

	public bool soundEnabled{
		get{
			return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume > 0.1f;
		}
		set{
			soundVolume = value ? 1 : 0;
		}
	}
	#endregion

	protected override void Start ()
	{
		AudioController.SetCategoryVolume (musicCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume);
		AudioController.SetCategoryVolume (soundCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume);
		AudioController.PlayMusic (startMusicName);
	}

	public void restartMusic ()
	{
		AudioController.PlayMusic (startMusicName);
	}
}
