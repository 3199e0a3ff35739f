/*
 * Builds a test fixture for the persistent managers. The static constructor runs on first use of
 * Game, normally the first clear. It writes thumb images and title data into a fresh temporary
 * folder, points PlayFab and the host's player prefs at that folder, and registers three scenes in
 * order: Managers, Test and Next. It then starts the host and makes one getLocalData call before
 * any frame runs. GameTest calls clear for each test and checks that no script threw.
 */
using System;
using System.IO;
using PlayFab;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The persistent managers, booted once as the game's first scene builds them, on a title whose
/// data lives in a temporary folder; scene 1 is an empty scene that each test starts from, scene 2 another.
/// </summary>
public static class Game
{
    public const string TitleId = "7E57";
    /// <summary>
    /// A new Guid per run keeps each run's files apart from any folder a previous run left behind.
    /// </summary>
    public static readonly string folder = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>How often a getLocalData caller queued before the first load has run.</summary>
    public static int queuedCalls;

    static Game()
    {
        Directory.CreateDirectory(folder);
        // All three names get the same bytes; the JSON below links to a, b and c as the three
        // cross-promotion thumbs.
        foreach (string name in new[] { "a", "b", "c" })
            File.WriteAllBytes(Path.Combine(folder, name + ".png"), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAADwyuo0AAAAEElEQVR4nGP4z8AARwzIHABvqgf5gNwAKAAAAABJRU5ErkJggg=="));
        File.WriteAllText(Path.Combine(folder, TitleId + ".json"), (@"{
  'PublisherData': { 'Localization': {
    'English': { 'LanguageName': 'English', 'Title': 'Garage', 'Play': 'Play' },
    'Spanish': { 'LanguageName': 'Español', 'Title': 'Taller' } } },
  'TitleData': {
    'GeneralSettings': { 'appName': 'Test Game', 'appNameTitle': 'Test Game', 'crossPromotionInterstitialMaxGames': 4,
      'storeSettings': { 'startCoins': 250, 'startDiamonds': 30 },
      'crossPromotion': { 'thumbs': [
        { 'name': 'Truck', 'thumb': 'file://DIR/a.png', 'link': { 'googlePlay': 'gp://truck', 'iTunes': 'it://truck' } },
        { 'name': 'Bus', 'thumb': 'file://DIR/b.png', 'link': { 'googlePlay': 'gp://bus', 'iTunes': 'it://bus' } },
        { 'name': 'Kart', 'thumb': 'file://DIR/c.png', 'link': { 'googlePlay': 'gp://kart', 'iTunes': 'it://kart' } } ] } },
    'AdCodes': { 'unityAds': { 'googlePlay': '111', 'iTunes': '222' } } } }").Replace('\'', '"').Replace("DIR", folder));
        PlayFabSettings.DataFolder = folder;
        Host.playerPrefsPath = Path.Combine(folder, "prefs.json");
        Host.systemLanguage = SystemLanguage.English;
        Host.addScene("Managers", buildManagers);
        Host.addScene("Test", () => { });
        Host.addScene("Next", () => { });
        Host.start();
        // The call is made right after start and before run, so it counts in queuedCalls as a
        // caller queued before the first load.
        LocalDataManager.Instance.getLocalData(() => { queuedCalls++; });
        Host.run(2);
    }

    private static void buildManagers()
    {
        // The title id must match the JSON file name written above, TitleId + ".json".
        LocalDataManager localData = create<LocalDataManager>();
        localData.playfabTitleId = TitleId;
        localData.appNameTitle = "Test Game";
        localData.bundleId = "com.test.game";
        create<BaseDataManager>();
        create<UnScaledTime>();
        new GameObject("EventSystem", typeof(EventSystem), typeof(EventSystemCustomManager));
        TransitionManager transitionManager = create<TransitionManager>();
        // The transition gets a cover, a title and a loading animation with two dots, each a child
        // UI object.
        Transition transition = ui("Transition", transitionManager.transform, typeof(Transition)).GetComponent<Transition>();
        transition.backGameObject = ui("Cover", transition.transform);
        transition.titleGameObject = ui("Title", transition.transform);
        transition.loadGameObject = ui("Loading", transition.transform, typeof(LoadingAnimation));
        transition.loadGameObject.GetComponent<LoadingAnimation>().points = new[] { ui("Dot1", transition.loadGameObject.transform), ui("Dot2", transition.loadGameObject.transform) };
        transitionManager.transition = transition;
        create<AudioController>();
        create<SoundManager>();
        create<AnalyticsManager>();
        create<WebManager>().moreGamesUrl = "https://more.test/games";
        create<MobileManager>();
        create<SocialManager>();
        create<StoreManager>();
        // Each provider sits on its own object; GlobalAdManager.onBackPressed checks only their
        // ChartboostCustomManager components.
        create<GlobalAdManager>().adProviderObjects = new[] {
            create<ChartboostCustomManager>().gameObject, create<VungleCustomManager>().gameObject,
            create<AdMobCustomManager>().gameObject, create<UnityAdsManager>().gameObject,
            create<AdColonyCustomManager>().gameObject, create<AddAppterManager>().gameObject };
        create<CrosspromotionManager>();
    }

    /// <summary>Boots the managers once (the static constructor), then unloads the last test's scene.</summary>
    public static void clear()
    {
        // Index 1 is the empty Test scene, because scenes are numbered in the order addScene
        // registered them.
        Host.load(1);
        Host.openedUrls.Clear();
        Host.exceptions.Clear();
        // A test that changed the time scale does not carry that change into the next test.
        Time.timeScale = 1;
    }

    public static T create<T>() where T : Component
    {
        // The name is the type's name, and the GameObject constructor adds the component.
        return new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
    }

    /// <summary>A UI object under the parent (a root when null) with the given components.</summary>
    public static GameObject ui(string name, Transform parent, params Type[] components)
    {
        GameObject gObject = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            gObject.transform.SetParent(parent);
        foreach (Type component in components)
            gObject.AddComponent(component);
        return gObject;
    }
}

/// <summary>
/// Each test starts from the empty scene with the managers booted, and fails when a script threw
/// inside the player loop.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Game.clear();
    }

    public void Dispose()
    {
        // Exceptions the host caught in the player loop fail the test here, even when its own
        // asserts passed.
        Assert.Empty(Host.exceptions);
    }
}
