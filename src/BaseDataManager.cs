/*
 * Keeps the player's persistent data: on wake it reads the object back from the string saved in
 * PlayerPrefs, or initializes a fresh one when nothing is saved, and counts the session. It writes
 * the object back and flushes PlayerPrefs whenever the application pauses or quits.
 */
using System;
using UnityEngine;

[Serializable]
public class PersistentObjectData : PersistentObjectBaseData { }

/// <summary>
/// Persistent singleton that keeps the player's data in PlayerPrefs across sessions.
/// </summary>
public class BaseDataManager : CustomUnitySingletonPersistent<BaseDataManager> {

	private const string persistentObjectKey = "PersistentObject";

	public PersistentObjectData persistentObject;
	public int crosspromotionGameIndex;

	protected override void CustomAwake ()
	{
		persistentObject = new PersistentObjectData ();
		if (PlayerPrefs.HasKey (persistentObjectKey)) {
			LocalDataParser.string2Object (PlayerPrefs.GetString (persistentObjectKey), persistentObject);
		}
		else {
			persistentObject.initialize ();
		}
		// The count goes up after loading, so a new player's first session is initialize's value
		// plus one.
		persistentObject.sessionNumber++;
	}

	void OnApplicationPause (bool paused)
	{
		if (paused) {
			save ();
		}
	}

	void OnApplicationQuit ()
	{
		save ();
	}

	private void save ()
	{
		PlayerPrefs.SetString (persistentObjectKey, LocalDataParser.object2String (persistentObject));
		PlayerPrefs.Save ();
	}
}
