// Stand-in for the Audio Toolkit's AudioController: it keeps what plays and each category's
// volume, and prints each sound or track it starts or stops, standing in for the sound device.
using System.Collections.Generic;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;
    public static bool DoesInstanceExist() { return instance != null; }
    protected virtual void Awake() { if (instance == null) instance = this as T; }
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    /// <summary>What plays now, music and sounds, for the host to read.</summary>
    public readonly HashSet<string> playing = new HashSet<string>();
    public readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
    private string music;

    /// <summary>It persists across scene loads, as the toolkit's controller does when set to.</summary>
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    private static AudioController device
    {
        get
        {
            if (!DoesInstanceExist()) Debug.LogWarning("No AudioController in the scene");
            return instance;
        }
    }

    public static void Play(string audioID)
    {
        if (device == null) return;
        instance.playing.Add(audioID);
        Debug.Log("[sound] play " + audioID);
    }

    public static void Stop(string audioID, float fadeOut)
    {
        if (device == null || !instance.playing.Remove(audioID)) return;
        if (audioID == instance.music) instance.music = null;
        Debug.Log("[sound] stop " + audioID + " (fade " + fadeOut + " s)");
    }

    /// <summary>One music track at a time: a new one stops the one before.</summary>
    public static void PlayMusic(string audioID)
    {
        if (device == null) return;
        if (instance.music != null) Stop(instance.music, 0);
        instance.music = audioID;
        instance.playing.Add(audioID);
        Debug.Log("[music] play " + audioID);
    }

    public static bool IsPlaying(string audioID) { return device != null && instance.playing.Contains(audioID); }

    public static void SetCategoryVolume(string category, float volume)
    {
        if (device == null) return;
        instance.categoryVolumes[category] = volume;
        Debug.Log("[sound] volume " + category + " " + volume);
    }
}
