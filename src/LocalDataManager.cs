/*
 * Loads the game's remote configuration from PlayFab into a LocalDataObject and serves localized
 * text from it. Start sets the title id and calls getData, which fetches the publisher
 * localization table, then all client title data, and on success serializes the whole object into
 * localDataString and into BaseDataManager's persistent object. If either request fails, or title
 * data lacks the required keys, the last persisted JSON is parsed instead, so loading still
 * completes with cached or default values. Code that needs the data waits through getLocalData,
 * whose queued callbacks run once that first load finishes either way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


public class LocalDataManager : CustomUnitySingletonPersistent<LocalDataManager>{

	#region PlayFab CONSTANTS

	//Public data
	private const string PublisherData_Localization = "Localization";//Load all language
	private const string PublisherData_CrossPromotion = "CrossPromotion";//Game thumbs for Hub Cross Promotion screen

	//Private Data
	private const string TitleData_GeneralSettings = "GeneralSettings";
	private const string TitleData_AdCodes = "AdCodes";
	private const string TitleData_StoreSettings = "StoreSettings";
	private const string TitleData_LocalPrices = "LocalPrices";
	private const string TitleData_Localization = "Localization";//Load a specific language
	private const string TitleData_CrossPromotion = "CrossPromotion";//Active vs Not-Active for game thumbs
	#endregion

	//Local Vars
	public string playfabTitleId;

	[Space (10)]
	public string companyName;
	public string appName;
	public string appNameTitle;
	/// <summary>
	/// StoreSettings prefixes product names with this inspector value, not with the bundleId held
	/// in localData.
	/// </summary>
	public string bundleId;
	public string bundleVersion;
	public int bundleVersionCode;
	public string shortAppName;
	public string shortBundleIdentifier;
	public string bundleCompanyName;
	/// <summary>
	/// Holds the last known configuration JSON: mUpdate clears it, getData overwrites it on
	/// success, and the failure path parses it.
	/// </summary>
	[HideInInspector]
	public string localDataString;
	[HideInInspector]
	public LocalDataObject localData;
	/// <summary>
	/// NonSerialized, so it starts false on each run; it turns true after the first load whether
	/// the data came from PlayFab or from the cache, and Transition waits on it before revealing a
	/// new scene.
	/// </summary>
	[HideInInspector][NonSerialized]
	public bool isDataLoaded;
	/// <summary>
	/// Multicast delegate that collects callbacks registered before loading ends; it is invoked
	/// once and then cleared.
	/// </summary>
	private Action endLoadedAction;

	#region PUBLIC_METHODS
	public SystemLanguage language{
		get{
			return Application.systemLanguage;
		}
	}

	public string languageISOString{
		get{
			return LanguageHelper.Get2LetterISOCodeFromSystemLanguage();
		}
	}

	/// <summary>
	/// Runs endLoad synchronously when data is already loaded, otherwise appends it to the queue;
	/// registering the same action twice runs it twice.
	/// </summary>
	public void getLocalData(Action endLoad){
		if(isDataLoaded){
			endLoad();
		}
		else{
			endLoadedAction += endLoad;
		}
	}

	protected override void Start ()
	{
		// The title id must be set before getData issues any PlayFab request.
		PlayFab.PlayFabSettings.TitleId = playfabTitleId;
		getData(delegate {
			isDataLoaded = true;
			// `this != null` uses Unity's destroyed-object check, so queued callbacks are skipped
			// if the manager was destroyed during loading, though the queue is still cleared.
			if(this != null && gameObject != null && endLoadedAction != null){
				endLoadedAction();
			}
			endLoadedAction = null;
		});


	}

	/// <summary>
	/// Reloads configuration without touching isDataLoaded; clearing localDataString first means a
	/// failed reload falls back only to the copy persisted in BaseDataManager.
	/// </summary>
	public void mUpdate(Action applyPrefab){
		MonoBehaviour.print ("Update ...");
		localDataString = string.Empty;
		getData(delegate {
			MonoBehaviour.print ("Update Complete");
			applyPrefab ();
		});

	}

	private void getData(Action onComplete){
		// A fresh object per call means a reload starts from class defaults before remote or
		// cached JSON fills it.
		localData = new LocalDataObject();

		Action<string> onFail = delegate(string message) {
			Debug.Log("Connection Fail");
			// The persisted string wins when it is non-empty; otherwise the current
			// localDataString is parsed, and an empty one leaves localData at its defaults.
			if(!string.IsNullOrEmpty(CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.localDataString)){
				localDataString = CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.localDataString;
			}
			LocalDataParser.string2Object(localDataString, localData);
			onComplete ();
		};

		// Title data is requested only after publisher data succeeds; a failure of either request
		// ends in the same onFail.
		PlayFabConnector.getPublisherData( new string[]{PublisherData_Localization}, delegate (Dictionary<string, string> publisherData) {
			LocalDataParser.string2Object (publisherData[PublisherData_Localization], localData.localizationStrings);

			PlayFabConnector.getAllClientTitleData(delegate(Dictionary<string, string> titleData) {
				// Both GeneralSettings and AdCodes must be present, otherwise the response is
				// handled like a connection failure and the cache is used.
				if(titleData != null && titleData.ContainsKey(TitleData_GeneralSettings) && titleData.ContainsKey(TitleData_AdCodes)) {
					LocalDataParser.string2Object (titleData[TitleData_GeneralSettings], localData);
					LocalDataParser.string2Object (titleData[TitleData_AdCodes], localData.adCodes);
					// The chained assignment stores the same JSON in this manager and in the
					// persistent object, so the next failed start can fall back to it.
					localDataString = CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.localDataString = LocalDataParser.object2String(localData);
					onComplete ();
				}
				else {
					Debug.Log("Got error getting titleData:");
					Debug.Log("Empty data object!");
					onFail("Empty data object");
				}
			}, onFail);

		}, onFail);


	}

	/// <summary>
	/// Reverse lookup: finds, via Utils.GetKey, the key whose English text equals the given text.
	/// </summary>
	public string localizedKey(string text){
		string returnString = string.Empty;

		if(!CustomUnitySingletonPersistent<BaseDataManager>.hasInstance){
			
			// Rebuilds localData from localDataString when the English table is missing.
			if(localData == null || localData.localizationStrings == null || !localData.localizationStrings.ContainsKey ("English")){
				localData = new LocalDataObject();
				LocalDataParser.string2Object(localDataString, localData);
			}
			
			if (localData.localizationStrings.ContainsKey ("English") && localData.localizationStrings ["English"].ContainsValue (text)) {
				
				returnString = Utils.GetKey (localData.localizationStrings ["English"], text);
				
			} else {
				
				Debug.LogWarning ("Language text not found!");
				
			}
		}
		
		
		return returnString;
	}
	
	
	/// <summary>
	/// Without a BaseDataManager instance it reads the English table; with one, it reads the table
	/// named by the persistent currentLanguage. A missing key logs a warning and yields the empty
	/// string. Example: key mapped to "Play" with uppercase true returns "PLAY".
	/// </summary>
	public string localizedText(string key, bool uppercase = false){

		var returnString = string.Empty;

		if (!CustomUnitySingletonPersistent<BaseDataManager>.hasInstance) {

			if(localData == null || localData.localizationStrings == null || !localData.localizationStrings.ContainsKey ("English")){
				localData = new LocalDataObject();
				LocalDataParser.string2Object(localDataString, localData);
			}
			
			if (localData.localizationStrings.ContainsKey ("English") && localData.localizationStrings ["English"].ContainsKey (key)) {
				
				returnString = localData.localizationStrings ["English"] [key];
				
			} else {
				
				Debug.LogWarning ("Language Key not found!");
				
			}
			
		} else {
			
			if (hasLocalizedText(key)) {
				
				returnString = localData.localizationStrings [CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.currentLanguage] [key];
				
			} else {
				
				Debug.LogWarning ("Language Key not found!");
				
			}
		}
		
		return uppercase ? returnString.ToUpper () : returnString;
	}
	
	//Check if model has the key
	public bool hasLocalizedText(string key){
		// Short-circuit order checks the instance, then the language table, then the key, so no
		// lookup reaches a missing dictionary entry.
		return CustomUnitySingletonPersistent<BaseDataManager>.hasInstance 
			&& localData.localizationStrings.ContainsKey(CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.currentLanguage)
			&& localData.localizationStrings[CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.currentLanguage].ContainsKey(key);
	}
	#endregion
}


#region LOCAL_DATA_OBJECT_CLASSES
/// <summary>
/// Target of JSON population: GeneralSettings fills the top-level fields, AdCodes fills adCodes,
/// and the publisher Localization entry fills localizationStrings; fields absent from the JSON keep
/// the defaults written here.
/// </summary>
[System.Serializable]
public class LocalDataObject{

	/// <summary>
	/// Holds one string per store; platformValue reads and writes the googlePlay field on Android
	/// and the iTunes field on every other platform, including the desktop editor.
	/// </summary>
	[Serializable]
	public class PlatformValues{

		public string googlePlay = string.Empty;
		public string iTunes = string.Empty;

		public string platformValue{
			get{
				return Application.platform == RuntimePlatform.Android ? googlePlay : iTunes;
			}
			set{
				if(Application.platform == RuntimePlatform.Android){
					googlePlay = value;
				}
				else{
					iTunes = value;
				}
			}
		}

		/// <summary>
		/// True only when both store values are null or empty.
		/// </summary>
		public bool isEmpty{
			get{
				return string.IsNullOrEmpty(googlePlay) && string.IsNullOrEmpty(iTunes);
			}
		}
	}

	//Common Data -- Title Data
	public string appName;
	public string appNameTitle;
	public string bundleId;
	public string company;
	/// <summary>
	/// Read per platform through platformValue.
	/// </summary>
	public PlatformValues gameVersion;
	public string googlePlayStoreBase64Key;
	public string appleId;
	public string facebookId;
	public string pushOneSignalAppID;
	public string googleProjectNumber;
	public string unityCrashReport;
	public string unityAnalyticsId;
	public string googleAnalyticsId;
	public bool enableCrosspromotionInterstitial = false;
	public int rateThisAppAfterTransitions;
	public int showInterstitialAfterContinue = 0;
	public int showInterstitialAfterRestart = 0;
	public int crossPromotionInterstitialMaxGames = 5;

	//Ad Vars -- Title Data
	public AdCodes adCodes = new AdCodes();

	//CrossPromotion Vars -- Title Data && Public Data
	public CrossPromotionSettings crossPromotion = new CrossPromotionSettings();

	//Store Data -- Title Data
	public StoreSettings storeSettings = new StoreSettings();
	public LocalItemsSettings localItemsSettings = new LocalItemsSettings();

	//Localization Strings -- Publisher Data
	public Dictionary<string,Dictionary<string,string>> localizationStrings = new Dictionary<string,Dictionary<string,string>>();

	#region Ad Vars
	/// <summary>
	/// Each entry stays null until the AdCodes JSON supplies it.
	/// </summary>
	[Serializable]
	public class AdCodes{

		//Chartboost
		public PlatformValues chartboostId;
		public PlatformValues chartboostSignature;
		//UnityAds
		public PlatformValues unityAds;
		//Vungle
		public PlatformValues vungleAds;
		//Inmobi
		public PlatformValues inMobiAds;
		//AdColony
		public PlatformValues adColonyId;
		public PlatformValues adColonyInterstitial;
		public PlatformValues adColonyVideo;
		//AdMob Supplies
		public PlatformValues adMobBanner;
		public PlatformValues adMobInterstitial;
	}
	#endregion

	#region CrossPromotion Vars
	[Serializable]
	public class CrossPromotionSettings{

		private const string defaultGooglePlay = "https://play.google.com/store/apps/developer?id=Calnenia";
		private const string defaultITunes = "https://itunes.apple.com/us/artist/calnenia/id849691959";

		/// <summary>
		/// Store link used when no game-specific link applies.
		/// </summary>
		public PlatformValues defaultLink = new PlatformValues(){
			googlePlay = defaultGooglePlay,
			iTunes = defaultITunes
		};

		public List<GameThumb> thumbs = new List<GameThumb>();

		[Serializable]
		public class GameThumb{
			public string name;
			public string thumb;
			public PlatformValues link;
			/// <summary>
			/// A null or empty link argument is replaced by the matching default store link.
			/// </summary>
			public GameThumb(string pName, string pThumb, string pGooglePlay, string piTunes){
				name = pName;
				thumb = pThumb;
				link = new PlatformValues(){
					googlePlay = !string.IsNullOrEmpty(pGooglePlay) ? pGooglePlay : defaultGooglePlay,
					iTunes = !string.IsNullOrEmpty(piTunes) ? piTunes : defaultITunes,
				};
			}
		}
	}
	#endregion

	#region StoreVars
	[Serializable]
	public class StoreSettings{
		/// <summary>
		/// No initializer, so new players start with 0 coins unless GeneralSettings supplies a
		/// value.
		/// </summary>
		public int startCoins;	

		public int startDiamonds = 1000;
		public int videoAdsRewardDiamonds = 1000;

		//Coins
		public string coinPrefix = ".coin";
		public GameCurrency[] coinPacks = new GameCurrency[0];

		//Diamonds
		public string diamondPrefix = ".diamond";
		/// <summary>
		/// Default diamond packs, in effect until configuration JSON supplies its own.
		/// </summary>
		public GameCurrency[] diamondPacks = new GameCurrency[]{
			new GameCurrency(){skuIndex = 1, value = 5000, defaultPrice = 0.99f},
			new GameCurrency(){skuIndex = 2, value = 30000, defaultPrice = 4.99f},
			new GameCurrency(){skuIndex = 3, value = 70000, defaultPrice = 9.99f},
			new GameCurrency(){skuIndex = 4, value = 200000, defaultPrice = 24.99f},
		};


		/// <summary>
		/// Product name is the bundle id plus ".coin"; for bundle id "app.id" it gives
		/// "app.id.coin".
		/// </summary>
		public string coinsPacksName{ get {return LocalDataManager.Instance.bundleId + coinPrefix; }}
		/// <summary>
		/// Uses the pack's skuIndex, not the array index: with bundle id "app.id", index 0 gives
		/// "app.id.diamond1".
		/// </summary>
		public string diamondsPacksName(int index){return LocalDataManager.Instance.bundleId + diamondPrefix+diamondPacks[index].skuIndex; }


		[Serializable]
		public class GameCurrency{
			public int skuIndex;
			public int value;
			public float defaultPrice;
		}
	}

	[Serializable]
	public class LocalItemsSettings{
		/// <summary>
		/// Per-item prices in coins and diamonds, matched by name.
		/// </summary>
		public ItemPrices[] carSkinsPrices = new ItemPrices[0];

		[Serializable]
		public class ItemPrices{
			public string name;
			public int priceCoins;
			public int priceDiamonds;
		}
	}

	#endregion
}
#endregion
