// The start: a console host that does the engine's part for the game's two scenes. It builds the
// objects the scenes hold with the real classes, set as the inspector would, runs the engine
// stand-in's player loop and hands it the player's typed input.
using System;
using System.Globalization;
using System.IO;
using PlayFab;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        PlayFabSettings.DataFolder = Path.Combine(AppContext.BaseDirectory, "data");
        // Scenes are numbered in the order added, so the preloader is scene 0 and the menu scene
        // 1, the index the wait below checks.
        Host.addScene("Preloader", buildPreloader);
        Host.addScene("Menu", buildMenu);
        Host.start();
        // Runs frames until the menu scene is active and the transition manager is unlocked, at
        // most 3600 frames, 60 seconds at 1/60 s each; if that never happens the screen is printed
        // anyway. The || short-circuits, so TransitionManager.Instance is read only once scene 1
        // is active.
        for (int i = 0; i < 3600 && (Host.activeScene != 1 || TransitionManager.Instance.isLocked); i++)
            Host.run();
        printScreen();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits at the first space only, so "click More Games" gives the argument "More
            // Games"; an empty line gives the command "" and falls to the help text.
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "click":
                    // Host.find looks only at active objects, so a closed panel's buttons cannot
                    // be clicked until it opens.
                    GameObject target = Host.find(argument);
                    if (target == null)
                        Console.WriteLine("No active object named " + argument);
                    else
                        Host.click(target);
                    break;
                case "key":
                    KeyCode key;
                    // This TryParse overload is case-sensitive, so "Escape" parses but "escape"
                    // does not; a digit string also parses, even to a value no KeyCode name has.
                    if (Enum.TryParse(argument, out key))
                        Host.press(key);
                    else
                        Console.WriteLine("No key named " + argument);
                    break;
                case "wait":
                    // Invariant culture reads "0.5" with a dot on any system locale;
                    // Host.runSeconds turns seconds into whole frames of 1/60 s, 0.5 giving 30.
                    Host.runSeconds(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    // Returns at once, without the settle time and printout the other commands
                    // get.
                    Application.Quit();
                    return;
                default:
                    Console.WriteLine("Commands: click NAME, key NAME, wait SECONDS, quit");
                    // Skips the run and printout below, so a mistyped command does not move the
                    // game on.
                    continue;
            }
            // 1.5 s is 90 frames (1.5 × 60), time for the delayed steps a command started to play
            // out before the screen is read.
            Host.runSeconds(1.5f);
            printScreen();
        }
        // End of input quits the same way as the quit command.
        Application.Quit();
    }

    /// <summary>
    /// How many of Host.openedUrls were already printed, so each opened address is printed once, on
    /// the first screen after it was opened.
    /// </summary>
    private static int urlsShown;

    private static void printScreen()
    {
        Console.WriteLine("--- screen ---");
        foreach (string text in Host.texts())
            Console.WriteLine(text);
        for (; urlsShown < Host.openedUrls.Count; urlsShown++)
            Console.WriteLine("opened: " + Host.openedUrls[urlsShown]);
    }

    #region Scene 0: the persistent managers and the preloader
    /// <summary>
    /// Host.build holds every Awake and OnEnable until this method returns, then runs them in
    /// creation order, so the fields set here after create are in place before the scripts wake,
    /// and LocalDataManager wakes before BaseDataManager.
    /// </summary>
    private static void buildPreloader()
    {
        LocalDataManager localData = create<LocalDataManager>("LocalDataManager");
        localData.playfabTitleId = "5C0DE";
        localData.companyName = "Example Games";
        localData.appName = "Car Game";
        localData.appNameTitle = "Car Game";
        localData.bundleId = "com.example.cargame";
        create<BaseDataManager>("BaseDataManager");
        create<UnScaledTime>("UnScaledTime");
        // Host.send delivers no pointer events while this EventSystem is disabled, which is what
        // EventSystemCustomManager.setTouchInput switches.
        new GameObject("EventSystem", typeof(EventSystem), typeof(EventSystemCustomManager));

        TransitionManager transitionManager = create<TransitionManager>("TransitionManager");
        // The transition hangs under the manager's object; Host.load only decides the fate of root
        // objects, so it stays or goes with the manager.
        Transition transition = uiObject("Transition", transitionManager.transform, typeof(Transition)).GetComponent<Transition>();
        transition.backGameObject = uiObject("Cover", transition.transform, typeof(Image));
        transition.titleGameObject = uiObject("Title", transition.transform, typeof(Text));
        transition.titleGameObject.GetComponent<Text>().text = localData.appNameTitle;
        transition.loadGameObject = uiObject("Loading", transition.transform, typeof(LoadingAnimation));
        transition.loadGameObject.GetComponent<LoadingAnimation>().points = new[] {
            uiObject("Dot1", transition.loadGameObject.transform, typeof(Image)),
            uiObject("Dot2", transition.loadGameObject.transform, typeof(Image)),
            uiObject("Dot3", transition.loadGameObject.transform, typeof(Image)) };
        // Deactivated while the build holds wakes, so LoadingAnimation gets no Awake or OnEnable
        // until the loading part is first activated.
        foreach (GameObject part in new[] { transition.backGameObject, transition.titleGameObject, transition.loadGameObject })
            part.SetActive(false);
        transitionManager.transition = transition;

        create<AudioController>("AudioController");
        create<SoundManager>("SoundManager");
        create<AnalyticsManager>("AnalyticsManager");
        create<WebManager>("WebManager").moreGamesUrl = "https://example.com/more-games";
        create<MobileManager>("MobileManager");
        create<SocialManager>("SocialManager");
        create<StoreManager>("StoreManager");
        GlobalAdManager adManager = create<GlobalAdManager>("GlobalAdManager");
        // GlobalAdManager.onBackPressed walks this array and asks only the Chartboost object, so
        // the order here does not change its answer.
        adManager.adProviderObjects = new[] {
            create<ChartboostCustomManager>("Chartboost").gameObject,
            create<VungleCustomManager>("Vungle").gameObject,
            create<AdMobCustomManager>("AdMob").gameObject,
            create<UnityAdsManager>("UnityAds").gameObject,
            create<AdColonyCustomManager>("AdColony").gameObject,
            create<AddAppterManager>("AddAppter").gameObject };
        create<CrosspromotionManager>("CrosspromotionManager");

        PreloaderSimpleTween preloader = create<PreloaderSimpleTween>("Preloader");
        preloader.logo = uiObject("Logo", preloader.transform, typeof(Image));
        preloader.logo.SetActive(false);
    }
    #endregion

    #region Scene 1: the menu
    /// <summary>
    /// Built when scene 1 loads, after Host.load has destroyed every root of scene 0 not kept by
    /// DontDestroyOnLoad.
    /// </summary>
    private static void buildMenu()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(AudioListener), typeof(UserInterface));
        UserInterface userInterface = canvas.GetComponent<UserInterface>();
        userInterface.flags = new[] { flag("English"), flag("Spanish") };

        // The canvas, and so UserInterface, is created before MenuScreen, so UserInterface's Awake
        // and OnEnable run before MenuScreen's OnEnable, which calls UserInterface.Instance.
        MenuScreen screen = uiObject("MenuScreen", canvas.transform, typeof(MenuScreen)).GetComponent<MenuScreen>();
        userInterface.screenObjects = new[] { screen.gameObject };

        screen.basePanel = uiObject("BasePanel", screen.transform, typeof(VerticalLayoutGroup));
        localizedText("Title", screen.basePanel.transform, "MenuTitle");
        GameObject settingsPanel = uiObject("SettingsPanel", screen.transform, typeof(LocalizationPanel));
        // Only the reference is handed over here; the settings panel is filled in below.
        button("Settings", screen.basePanel.transform, typeof(ClickToPanel)).GetComponent<ClickToPanel>().panel = settingsPanel;
        button("MoreGames", screen.basePanel.transform, typeof(MoreGamesButton));
        // The lambda reads UserInterface.Instance at click time, not while building.
        button("Back", screen.basePanel.transform, typeof(BaseUIButtonScript)).GetComponent<BaseUIButtonScript>().onClickAction =
            (gObject) => { UserInterface.Instance.backToPanel(); };

        localizedText("Heading", settingsPanel.transform, "Language");
        // The row object is the template the table clones; it holds a Toggle and the
        // SimpleContainerButton that gets the flag and name below.
        UIDynamicTable languages = table(settingsPanel.transform, "Languages", typeof(Toggle), typeof(SimpleContainerButton));
        SimpleContainerButton languageRow = languages.element.GetComponent<SimpleContainerButton>();
        languageRow.icon = uiObject("Flag", languageRow.transform, typeof(Image)).GetComponent<Image>();
        languageRow.title = uiObject("Name", languageRow.transform, typeof(Text)).GetComponent<Text>();
        settingsPanel.GetComponent<LocalizationPanel>().table = languages;
        // Deactivated once its parts are in place, so none of its scripts wake when the build
        // ends.
        settingsPanel.SetActive(false);

        GameObject moreGamesPanel = uiObject("CrosspromotionMoreGames", screen.transform, typeof(CrosspromotionMoreGamesPanel));
        UIDynamicTable games = table(moreGamesPanel.transform, "Games", typeof(CrosspromotionPanelButton));
        CrosspromotionPanelButton gameRow = games.element.GetComponent<CrosspromotionPanelButton>();
        gameRow.image = uiObject("Thumb", gameRow.transform, typeof(Image)).GetComponent<Image>();
        gameRow.title = uiObject("Name", gameRow.transform, typeof(Text)).GetComponent<Text>();
        moreGamesPanel.GetComponent<CrosspromotionMoreGamesPanel>().table = games;
        moreGamesPanel.SetActive(false);
        userInterface.crosspromotionMoreGames = moreGamesPanel;
    }

    /// <summary>
    /// The screen's own part, as a screen script does it: its base panel is set when it shows, and
    /// the back key goes back a panel.
    /// </summary>
    public class MenuScreen : MonoBehaviour
    {
        public GameObject basePanel;

        void OnEnable()
        {
            UserInterface.Instance.setBasePanel(basePanel);
        }

        void Update()
        {
            // Polled each frame; a key sent with the key command lasts only one frame, as Host
            // clears pressed keys at each frame's end.
            if (UserInterface.Instance.onBackButton())
                UserInterface.Instance.backToPanel();
        }
    }
    #endregion

    #region Builders
    /// <summary>
    /// A new root object holding one component of T; during a build its Awake waits until the
    /// builder returns.
    /// </summary>
    private static T create<T>(string name) where T : Component
    {
        return new GameObject(name, typeof(T)).GetComponent<T>();
    }

    private static GameObject uiObject(string name, Transform parent, params Type[] components)
    {
        // The RectTransform is given at creation, since Host.attach makes a Transform component
        // the object's transform; the parent is set before the other components arrive.
        GameObject gObject = new GameObject(name, typeof(RectTransform));
        gObject.transform.SetParent(parent);
        foreach (Type component in components)
            gObject.AddComponent(component);
        return gObject;
    }

    private static void localizedText(string name, Transform parent, string key)
    {
        // Each localized label is a Text plus a LocalizationElement holding the lookup key, e.g.
        // "MenuTitle".
        uiObject(name, parent, typeof(Text), typeof(LocalizationElement)).GetComponent<LocalizationElement>().key = key;
    }

    private static GameObject button(string name, Transform parent, Type script)
    {
        GameObject gObject = uiObject(name, parent, typeof(Image), script, typeof(ButtonSound));
        // The label's key is the button's own name, e.g. "Settings", so each button name must also
        // be a text key.
        localizedText("Label", gObject.transform, name);
        return gObject;
    }

    /// <summary>
    /// A scroll view whose content is a vertical table, cloned from one row that holds the given
    /// components.
    /// </summary>
    private static UIDynamicTable table(Transform parent, string name, params Type[] rowComponents)
    {
        GameObject view = uiObject(name, parent, typeof(ScrollRect));
        // The table sits inside the scroll view as its content, so the rows it adds scroll with
        // it.
        UIDynamicTable table = uiObject("Table", view.transform, typeof(VerticalLayoutGroup), typeof(UIDynamicTable)).GetComponent<UIDynamicTable>();
        view.GetComponent<ScrollRect>().content = (RectTransform)table.transform;
        // The template row is a child of the table itself.
        table.element = uiObject("Row", table.transform, rowComponents);
        return table;
    }

    /// <summary>
    /// A blank placeholder flag, named after its language as UserInterface looks it up.
    /// </summary>
    private static Sprite flag(string language)
    {
        // A blank 32 × 24 texture with its name set to the language; the sprite covers all of it,
        // with its pivot at the centre.
        Texture2D texture = new Texture2D(32, 24) { name = language };
        return Sprite.Create(texture, new Rect(0, 0, 32, 24), new Vector2(0.5f, 0.5f));
    }
    #endregion
}
