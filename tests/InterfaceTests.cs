/*
 * Drives UserInterface through small scenes built inside Host.build: its panel stack, its screen
 * changes and the language list. Each test builds a canvas with two flag sprites and empty screen
 * objects, adds hidden panels under a screen, then calls navigation methods or simulates clicks
 * and checks which objects are active. Where a result depends on an in-between state, it is
 * captured in a local first and asserted at the end. This lets shared state, such as the player's
 * language, be put back before any assertion can throw.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests : GameTest
{
    /// <summary>
    /// Set by build and read by panel, so every test calls build before making panels.
    /// </summary>
    private UserInterface ui;

    /// <summary>A canvas with its UserInterface and the given number of screens, as a scene holds it.</summary>
    private void build(int screens)
    {
        // Built inside Host.build so the components wake as they would in a loaded scene;
        // build(2), for example, gives Screen0 and Screen1 under the canvas.
        Host.build(() =>
        {
            ui = Game.ui("Canvas", null, typeof(AudioListener), typeof(UserInterface)).GetComponent<UserInterface>();
            // The order matters: the language test expects the second row to show flags[1].
            ui.flags = new[] { new Sprite { name = "English" }, new Sprite { name = "Spanish" } };
            ui.screenObjects = new GameObject[screens];
            for (int i = 0; i < screens; i++)
                ui.screenObjects[i] = Game.ui("Screen" + i, ui.transform);
        });
    }

    /// <summary>A hidden panel on the screen.</summary>
    private GameObject panel(int screen)
    {
        GameObject gObject = Game.ui("Panel", ui.screenObjects[screen].transform);
        // Panels start hidden, so only the stack calls below can make them visible.
        gObject.SetActive(false);
        return gObject;
    }

    [Fact]
    public void TheLanguageListShowsEachLanguageAndAClickChoosesOne()
    {
        PersistentObjectData player = BaseDataManager.Instance.persistentObject;
        // Starting in Spanish lets the test see the toggle sit on the second row and then follow
        // the click to the first.
        player.currentLanguage = "Spanish";
        build(1);
        ScrollRect view = Game.ui("Languages", ui.transform, typeof(ScrollRect)).GetComponent<ScrollRect>();
        UIDynamicTable table = Game.ui("Table", view.transform, typeof(VerticalLayoutGroup), typeof(UIDynamicTable)).GetComponent<UIDynamicTable>();
        view.content = (RectTransform)table.transform;
        table.element = Game.ui("Row", table.transform, typeof(Toggle), typeof(SimpleContainerButton));
        ((RectTransform)view.transform).sizeDelta = ((RectTransform)table.element.transform).sizeDelta = new Vector2(100, 100);
        SimpleContainerButton row = table.element.GetComponent<SimpleContainerButton>();
        row.icon = Game.ui("Flag", row.transform, typeof(Image)).GetComponent<Image>();
        row.title = Game.ui("Name", row.transform, typeof(Text)).GetComponent<Text>();
        // Created only after the table and its row template are wired, so the panel finds a
        // complete table when Host.run lets it fill the rows.
        Game.create<LocalizationPanel>().table = table;
        Host.run();
        GameObject[] rows = table.elementsList.ToArray();
        // Captured before the click: with Spanish current, only the second row is expected to be
        // on.
        bool switched = !rows[0].GetComponent<Toggle>().isOn && rows[1].GetComponent<Toggle>().isOn;
        Host.click(rows[0]);
        // Read before resetting to English, so the assertion sees what the click chose while later
        // tests still start in English.
        string chosen = player.currentLanguage;
        player.currentLanguage = "English";
        Assert.Equal(2, rows.Length);
        Assert.Equal(ui.flags[1], rows[1].GetComponent<SimpleContainerButton>().icon.sprite);
        // Rows show each language's own name, so Spanish reads "Español" rather than the flag's
        // name.
        Assert.Equal(new[] { "English", "Español" }, Host.texts());
        Assert.True(switched);
        Assert.Equal(0f, view.verticalNormalizedPosition);
        Assert.Equal("English", chosen);
    }

    [Fact]
    public void PanelsAreShownAndHiddenAsAStack()
    {
        build(1);
        GameObject home = panel(0), a = panel(0), b = panel(0), c = panel(0);
        GameObject toB = Game.ui("ToB", a.transform, typeof(ClickToPanel));
        toB.GetComponent<ClickToPanel>().panel = b;
        // The base panel is the bottom of the stack, and isFistPanel reports true only while it is
        // the sole entry.
        ui.setBasePanel(home);
        Assert.True(home.activeSelf && ui.isFistPanel());
        bool done = false;
        // The callback is expected to run within this call, because done is checked without
        // running any frames.
        ui.goToPanel(a, () => done = true);
        Assert.True(done && a.activeSelf && ui.isPanelActive(a));
        Assert.False(home.activeSelf || ui.isFistPanel());
        // A ClickToPanel on a child of a opens b through the same stack, which hides a.
        Host.click(toB);
        Assert.True(b.activeSelf && ui.isPanelActive(b));
        Assert.False(a.activeSelf);
        ui.backToPanel();
        Assert.True(a.activeSelf && ui.isPanelActive(a));
        Assert.False(b.activeSelf);
        Host.click(toB);
        // b is on top again here, and backToStart drops everything above home in one call.
        ui.backToStart();
        Assert.True(home.activeSelf && ui.isFistPanel());
        Assert.False(b.activeSelf);
        ui.goToPanel(c);
        Assert.True(c.activeSelf && ui.isPanelActive(c));
        // Replaces the whole stack with a alone, so c is hidden (checked at the end) and a counts
        // as the first panel.
        ui.setNewBasePanel(a);
        Assert.True(a.activeSelf && ui.isPanelActive(a) && ui.isFistPanel());
        ui.transactionCompletePanel = panel(0);
        CustomToggleElements toggle = ui.transactionCompletePanel.AddComponent<CustomToggleElements>();
        toggle.activeObjects = new[] { Game.ui("Done", toggle.transform) };
        toggle.disabledObjects = new[] { Game.ui("Failed", toggle.transform) };
        // A failed transaction is expected to show the completion panel with its failed group and
        // hide every panel of the stack.
        ui.completeTransaction(false);
        Assert.True(toggle.gameObject.activeSelf && toggle.disabledObjects[0].activeSelf);
        Assert.False(c.activeSelf || a.activeSelf || toggle.activeObjects[0].activeSelf);
    }

    [Fact]
    public void ThePanelStackStaysWithinItsEnds()
    {
        build(1);
        GameObject home = panel(0), a = panel(0);
        ui.setBasePanel(home);
        bool done = false;
        // With only the base panel there is nothing to go back to, and going to null is refused
        // too; none of the three calls runs its callback.
        ui.backToPanel(() => done = true);
        ui.backToStart(() => done = true);
        ui.goToPanel(null, () => done = true);
        Assert.False(done);
        Assert.True(home.activeSelf && ui.isFistPanel());
        ui.goToPanel(a);
        // Going to the panel already on top is refused as well, so a single back returns to home.
        ui.goToPanel(a, () => done = true);
        Assert.False(done);
        ui.backToPanel();
        Assert.True(home.activeSelf && ui.isFistPanel());
        // Without a base panel, going to a and back leaves nothing shown, and setNewBasePanel
        // still makes a the active panel.
        ui.setBasePanel(null);
        ui.goToPanel(a);
        ui.backToPanel();
        Assert.False(a.activeSelf);
        ui.setNewBasePanel(a);
        Assert.True(a.activeSelf && ui.isPanelActive(a));
    }

    [Fact]
    public void AScreenChangeCoversTheSwapAndOpensTheFirstPanel()
    {
        build(2);
        GameObject home = panel(0), a = panel(0), start = panel(1), first = panel(1);
        Transition cover = TransitionManager.Instance.transition;
        ui.setBasePanel(home);
        ui.goToPanel(a);
        // The callback sets start as the new screen's base, and first is then opened on top of it.
        ui.changeScreen(1, first, () => ui.setBasePanel(start));
        // Right after the call the cover is in, but the old screen is still shown.
        bool coverIn = cover.backGameObject.activeInHierarchy && ui.screenObjects[0].activeSelf;
        // By 0.35 s the swap has happened: screen 0 and its panel a are hidden, and screen 1 shows
        // first above start.
        Host.runSeconds(0.35f);
        bool swapped = !ui.screenObjects[0].activeSelf && !a.activeSelf && ui.screenObjects[1].activeSelf;
        bool opened = first.activeSelf && !start.activeSelf && ui.isPanelActive(first);
        bool ended = false;
        // setPanelEnabled ends the change; by the end of the next 0.75 s its callback has run and
        // the cover object is inactive.
        ui.setPanelEnabled(() => ended = true);
        Host.runSeconds(0.75f);
        Assert.True(coverIn && swapped && opened && ended);
        Assert.False(cover.gameObject.activeSelf);
        // With Escape pressed, onBackButton reports true once; after a frame it reports false.
        Host.press(KeyCode.Escape);
        Assert.True(ui.onBackButton());
        Host.run();
        Assert.False(ui.onBackButton());
    }

    [Fact]
    public void ALockedInterfaceRefusesASecondNavigation()
    {
        build(2);
        GameObject home = panel(0), a = panel(0), start = panel(1), first = panel(1);
        ui.setBasePanel(home);
        ui.changeScreen(1, first, () => ui.setBasePanel(start));
        // While the first change is still running, a second changeScreen and a goToPanel are both
        // ignored.
        ui.changeScreen(0);
        ui.goToPanel(a);
        bool refused = !a.activeSelf;
        Host.runSeconds(0.35f);
        // After the swap, first is still shown, so changeScreen(0) was dropped as well.
        refused &= first.activeSelf;
        // Unlocks, and the following 0.75 s lets the cover finish before the test ends.
        ui.setPanelEnabled();
        Host.runSeconds(0.75f);
        Assert.True(refused);
    }
}
