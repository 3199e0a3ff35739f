/*
 * Tests the ad, cross-promotion, web link, cobrand, device id, unscaled time and singleton
 * services. Links are not opened but recorded in Host.openedUrls, and Host.platform and
 * Host.isEditor switch the platform branches. Each test restores what it changes, in a finally
 * block or before asserting. menu and text are helpers that WidgetTests also reuses.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>A menu's UserInterface with a screen, inside Host.build.</summary>
    public static UserInterface menu()
    {
        // Built with new GameObject and a RectTransform rather than Game.ui, with no flags and a
        // single screen; SingletonsKeepOneInstance makes two of these.
        UserInterface menu = new GameObject("Canvas", typeof(RectTransform), typeof(AudioListener), typeof(UserInterface)).GetComponent<UserInterface>();
        menu.flags = new Sprite[0];
        menu.screenObjects = new[] { Game.ui("Screen", menu.transform) };
        return menu;
    }

    public static Text text(string name, Component parent)
    {
        return Game.ui(name, parent.transform, typeof(Text)).GetComponent<Text>();
    }

    [Fact]
    public void AdTestShowsARowPerProvider()
    {
        // Kept so the finally block can restore the full provider list.
        GameObject[] providers = GlobalAdManager.Instance.adProviderObjects;
        // One provider, the table's starting number of rows.
        GlobalAdManager.Instance.adProviderObjects = new[] { providers[5] };
        UIDynamicTable table = null;
        Host.build(() =>
        {
            table = Game.ui("Table", null, typeof(UIDynamicTable)).GetComponent<UIDynamicTable>();
            AdTestElement row = Game.ui("Row", table.transform, typeof(AdTestElement)).GetComponent<AdTestElement>();
            row.title = text("Title", row);
            row.bannerText = text("Banner", row);
            row.interstitialText = text("Interstitial", row);
            row.videoText = text("Video", row);
            row.bannerButton = Game.ui("ShowBanner", row.transform, typeof(BaseUIButtonScript));
            row.interstitialButton = Game.ui("ShowInterstitial", row.transform, typeof(BaseUIButtonScript));
            row.videoButton = Game.ui("ShowVideo", row.transform, typeof(BaseUIButtonScript));
            table.element = row.gameObject;
            Game.create<AdTestScript>().table = table;
        });
        try
        {
            Host.run(1);
            AdTestElement row = table.elementsList[0].GetComponent<AdTestElement>();
            Assert.Single(table.elementsList);
            // The row is expected to show the provider's name and FALSE for each of the three ad
            // kinds, with the video line in red.
            Assert.Equal(new[] { "AddAppterManager", "FALSE", "FALSE", "FALSE" }, row.GetComponentsInChildren<Text>().Select(t => t.text));
            Assert.Equal(Color.red, row.videoText.color);
            // The three show buttons only have to run without throwing.
            Host.click(row.bannerButton);
            Host.click(row.interstitialButton);
            Host.click(row.videoButton);
        }
        finally
        {
            GlobalAdManager.Instance.adProviderObjects = providers;
        }
    }

    [Fact]
    public void CrossPromotionShowsGamesAndOpensTheirLinks()
    {
        UserInterface ui = null;
        CrosspromotionButton1 promo = null;
        GameObject more = null, interstitial = null;
        UIDynamicTable table = null;
        Text title = null;
        Host.build(() =>
        {
            ui = menu();
            Transform screen = ui.screenObjects[0].transform;
            promo = Game.ui("Promo", screen, typeof(Image), typeof(CrosspromotionButton1)).GetComponent<CrosspromotionButton1>();
            promo.image = promo.GetComponent<Image>();
            promo.index = 9;
            more = Game.ui("MoreGames", screen, typeof(MoreGamesButton));
            GameObject panel = ui.crosspromotionMoreGames = Game.ui("MoreGamesPanel", screen, typeof(CrosspromotionMoreGamesPanel));
            table = Game.ui("Table", panel.transform, typeof(UIDynamicTable)).GetComponent<UIDynamicTable>();
            CrosspromotionPanelButton row = Game.ui("Row", table.transform, typeof(Image), typeof(CrosspromotionPanelButton)).GetComponent<CrosspromotionPanelButton>();
            row.image = row.GetComponent<Image>();
            row.title = text("Name", row);
            table.element = row.gameObject;
            panel.GetComponent<CrosspromotionMoreGamesPanel>().table = table;
            panel.SetActive(false);
            CrosspromotionInterstitial ad = Game.ui("Interstitial", screen, typeof(Image), typeof(CrosspromotionInterstitial)).GetComponent<CrosspromotionInterstitial>();
            ad.image = ad.GetComponent<Image>();
            title = ad.title = text("Title", ad);
            (interstitial = ad.gameObject).SetActive(false);
        });
        BaseDataManager data = BaseDataManager.Instance;
        // Saved and restored in finally, because the interstitial's choice of game follows this
        // index.
        int saved = data.crosspromotionGameIndex;
        data.crosspromotionGameIndex = 1;
        ui.setBasePanel(null);
        // On Android the recorded links are the store ones checked at the end.
        Host.platform = RuntimePlatform.Android;
        try
        {
            // Two frames let the promo button and the panels fill in their games.
            Host.run(2);
            Host.click(promo.gameObject);
            Host.click(more);
            Host.run(2);
            Assert.Equal(new[] { "Truck", "Bus", "Kart" }, Host.texts());
            // The first row is expected to reuse the promo button's texture rather than load its
            // own.
            Assert.Same(promo.image.sprite.texture, table.elementsList[0].GetComponent<Image>().sprite.texture);
            // Opens the second game's link, then backs out of the more games panel.
            Host.click(table.elementsList[1]);
            ui.backToPanel();
            ui.goToPanel(interstitial);
            Assert.Equal("Kart", title.text);
            Host.click(interstitial);
            ui.goToPanel(interstitial);
            // The limit (4) is past the last game: the first one stands in.
            Assert.Equal("Truck", title.text);
            // Exactly three links are expected, in the order of the promo click, the row click and
            // the interstitial click.
            Assert.Equal(new[] { "gp://truck", "gp://bus", "gp://kart" }, Host.openedUrls);
        }
        finally
        {
            Host.platform = RuntimePlatform.LinuxPlayer;
            data.crosspromotionGameIndex = saved;
        }
    }

    [Fact]
    public void WebButtonsOpenTheirPagesAndShowByPlatform()
    {
        GameObject link = null, mobileOnly = null, webOnly = null, more = null;
        Host.build(() =>
        {
            link = Game.ui("Link", null, typeof(ButtonGotoUrl));
            link.GetComponent<ButtonGotoUrl>().url = "https://partner.test/";
            more = Game.ui("MoreGames", null, typeof(MoreGamesButton));
            more.GetComponent<MoreGamesButton>().zone = MoreGamesButton.mZones.shop;
            mobileOnly = Game.ui("MobileOnly", null, typeof(ButtonHidePlatform));
            webOnly = Game.ui("WebOnly", null, typeof(ButtonHidePlatform));
            webOnly.GetComponent<ButtonHidePlatform>().hideOnWeb = false;
        });
        Host.run(1);
        // The link button opens its own url, and the shop-zone more games button opens the more
        // games page with the shop zone at its end.
        Host.click(link);
        Host.click(more);
        Host.platform = RuntimePlatform.Android;
        // A copy made while the platform is Android runs ButtonHidePlatform again and hides
        // itself.
        GameObject onMobile = Object.Instantiate(webOnly);
        Host.run(1);
        Host.platform = RuntimePlatform.LinuxPlayer;
        Assert.Equal(new[] { "https://partner.test/", "https://more.test/games?utm_campaign=Test_Game&utm_source=' + window.location.hostname.replace('www','') + '&utm_medium=game_referral&utm_content=simple|Shop" }, Host.openedUrls);
        // With the default hideOnWeb, the button is hidden on this desktop platform, while the one
        // set to false stays shown.
        Assert.False(mobileOnly.activeSelf);
        Assert.True(webOnly.activeSelf);
        Assert.False(onMobile.activeSelf);
    }

    [Theory]
    [InlineData(WebManager.Cobrands.simple, 0, false, "")]
    [InlineData(WebManager.Cobrands.gamesfree, 2, true, "http://gamesfree.com/")]
    [InlineData(WebManager.Cobrands.kibaGames, 2, true, "http://www.kibagames.com/")]
    public void CobrandButtonShowsThePartnerOrTheLastSprite(WebManager.Cobrands cobrand, int sprite, bool shown, string url)
    {
        CobrandButton button = null;
        // Set before the build so the button picks its sprite on start; Host.isEditor is switched
        // on for the build and the click.
        WebManager.Instance.cobrand = cobrand;
        Host.isEditor = true;
        Host.build(() =>
        {
            button = Game.ui("Cobrand", null, typeof(Image), typeof(CobrandButton)).GetComponent<CobrandButton>();
            button.sprites = WidgetTests.textures(3).Select(t => new CobrandButton.CobrandImage { sprite = Sprite.Create(t, new Rect(), Vector2.zero) }).ToArray();
        });
        Host.click(button.gameObject);
        Host.isEditor = false;
        WebManager.Instance.cobrand = WebManager.Cobrands.simple;
        // For simple the image is hidden on sprite 0 and the click records an empty url; each
        // partner shows the last sprite (index 2) and opens its own page.
        Assert.Equal(shown, button.GetComponent<Image>().enabled);
        Assert.Same(button.sprites[sprite].sprite, button.GetComponent<Image>().sprite);
        Assert.Equal(new[] { url }, Host.openedUrls);
    }

    [Fact]
    public void ServiceHooksRunWhereTheCodeCallsThem()
    {
        // Passes as long as the click and the pause run without throwing.
        Host.click(Game.create<FacebookButton>().gameObject);
        Host.pause(true);
    }

    [Fact]
    public void DeviceIdIsAskedOnceAndKept()
    {
        string id = DeviceIdGenerator.deviceUniqueIdentifier;
        Assert.NotEmpty(id);
        // Same reference on the second read, so the id is made once and kept.
        Assert.Same(id, DeviceIdGenerator.deviceUniqueIdentifier);
    }

    [Fact]
    public void UnscaledDelaysRunWhileTimeIsStopped()
    {
        int real = 0, scaled = 0, frames = 0;
        // With time stopped, only unscaled waits can finish.
        Time.timeScale = 0;
        UnScaledTime.Instance.setDelay(0.5f, () => real++);
        UnScaledTime.Instance.setDelayDependent(0.1f, () => scaled++);
        UnScaledTime.Instance.WaitOneFrame(() => frames++);
        // At the 1/60 s frame step checked below, 6 frames are 0.1 s.
        Host.run(6);
        Assert.Equal(0, frames);
        // 28 frames in all (about 0.47 s): the frame wait has run, but the 0.5 s delay has not.
        Host.run(22);
        Assert.Equal(new[] { 0, 1 }, new[] { real, frames });
        // 31 frames (about 0.52 s) pass the 0.5 s delay, while the scaled 0.1 s delay is still
        // held by the stopped clock.
        Host.run(3);
        Assert.Equal(new[] { 1, 0 }, new[] { real, scaled });
        Assert.Equal(1f / 60, UnScaledTime.deltaTime, 4);
        Assert.Equal(Time.realtimeSinceStartup, UnScaledTime.time);
        Time.timeScale = 1;
        // With normal time, 8 frames (about 0.13 s) pass the scaled 0.1 s delay.
        Host.run(8);
        Assert.Equal(1, scaled);
    }

    [Fact]
    public void SingletonsKeepOneInstance()
    {
        WebManager web = WebManager.Instance;
        GlobalAdManager ads = GlobalAdManager.Instance;
        UserInterface first = null, second = null, early = null;
        Probe probe = null, earlyProbe = null;
        // Instance is read before the Awake of the object it finds.
        Host.build(() => { first = menu(); early = UserInterface.Instance; second = menu(); probe = Game.create<Probe>(); earlyProbe = Probe.Instance; });
        Assert.Same(first, early);
        // The first menu's Awake has set up its flag sprites.
        Assert.NotNull(first.flagSprites);
        Assert.Same(probe, earlyProbe);
        Assert.True(probe && Probe.hasInstance);
        // A second WebManager or GlobalAdManager is destroyed as soon as it is made, so the
        // returned object compares as false.
        Assert.False(Game.create<WebManager>());
        Assert.False(Game.create<GlobalAdManager>());
        Assert.Same(first, UserInterface.Instance);
        // The second menu stays alive, but Instance still points at the first.
        Assert.True(second);
        // Loading scene 1 clears UserInterface.Instance, while the persistent managers keep their
        // instances.
        Host.load(1);
        Assert.Null(UserInterface.Instance);
        Assert.True(web && ads);
        Assert.Same(web, WebManager.Instance);
        Assert.Same(ads, GlobalAdManager.Instance);
    }

    /// <summary>A game's own persistent singleton, which nothing else uses.</summary>
    private class Probe : PersistentLocalSingleton<Probe> { }
}
