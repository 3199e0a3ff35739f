/*
 * Converts configuration between JSON text and existing objects with Newtonsoft.Json, logging in
 * debug builds instead of throwing when the text or object is unusable. Alongside it sit two plain
 * container types and PersistentObjectBaseData, the serializable base for saved per-player state,
 * whose initialize fills the device identifier and language and then waits on LocalDataManager for
 * starting coin and diamond counts.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;


public static class LocalDataParser
{
    //Parse method
    public static void string2Object(string data, object pObject)
	{
        // PopulateObject writes only members present in the JSON, so missing ones keep the values
        // pObject already holds; null or empty data leaves pObject untouched.
        if (!string.IsNullOrEmpty(data))
        {
            try
            {
                JsonConvert.PopulateObject(data, pObject);
            }
            catch
            {
                // A parse exception is caught and only logged, and the caller continues with
                // whatever pObject holds.
                if (Debug.isDebugBuild)
                    Debug.Log("Data error: could not parse retrieved data as json.");
            }
        }
        else
        {
            if (Debug.isDebugBuild)
                Debug.Log("Null string data");
        }
	}
	/// <summary>
	/// Returns the JSON text, or null when pObject is null or serialization throws;
	/// LocalDataManager stores the result as its cached configuration.
	/// </summary>
	public static string object2String(object pObject)
	{
        if (pObject != null)
        {
            try
            {
                return JsonConvert.SerializeObject(pObject);
            }
            catch
            {
                if (Debug.isDebugBuild)
                    Debug.Log("Data error: could not serialize the local data object as json");

                return null;
            }
        }
		else
		{
			if (Debug.isDebugBuild)
				Debug.Log("Null object");

			return null;
		}
	}
	
	
	//Classes
	public class ContainerData
	{
		public string key = string.Empty;
		public string value = string.Empty;
		public string value1 = string.Empty;
		public string value2 = string.Empty;
		public string name = string.Empty;
		public string thumb = string.Empty;
		public string googlePlay = string.Empty;
		public string iTunes = string.Empty;
		
		public ContainerData() { }
    }
    [Serializable]
	public class ContainerDataCollection
	{
		public Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>();

        public ContainerDataCollection() { }
    }
}
/// <summary>
/// Base for saved player state; isFirstSession holds while sessionNumber is 0 or 1.
/// </summary>
[Serializable]
public abstract class PersistentObjectBaseData
{
    //ModelData methods
    public bool isFirstSession { get { return sessionNumber <= 1; } }
    public bool isShowingAds = true;
    public int coins = 0;
    public int diamonds = 0;
    public float musicVolume = 1.0f;
    public float soundVolume = 1.0f;
    public string deviceUniqueIdentifier;
    public bool hasLoginOnFacebook = false;
    public bool hasLikedOnFacebook = false;
    public bool analyticsUserType = false;
    /// <summary>
    /// Cached configuration JSON that LocalDataManager writes after each successful load and reads
    /// when loading fails.
    /// </summary>
    public string localDataString = null;
    public string currentLanguage = null;
    public int sessionNumber = 0;
    public bool hasRatedApp = false;

    protected PersistentObjectBaseData() { }

    public void initialize()
    {
        // Device unique identifier
        deviceUniqueIdentifier = DeviceIdGenerator.deviceUniqueIdentifier;

        // Current language
        currentLanguage = LanguageHelper.GetStringFromLanguage(Application.systemLanguage);

        // Coins and diamonds
        CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
        {
            // Assigned inside the callback, so the counts stay 0 until LocalDataManager's first
            // load ends; if it already has, this runs before initialize returns.
            coins = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.startCoins;
            diamonds = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.startDiamonds;
        });
    }
}
