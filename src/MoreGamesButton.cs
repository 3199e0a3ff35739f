/*
 * Button that logs a more-games click to analytics with its zone and index. On mobile it opens the
 * in-app cross-promotion panel, and elsewhere it passes the zone name to WebManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MoreGamesButton : BaseUIButtonScript
{

    /// <summary>
    /// Each value indexes the zones array below, so the two must keep the same order and length.
    /// </summary>
    public enum mZones
    {
        preloader,
        logo,
        titleScreen,
        credits,
        help,
        settings,
        mapSelect,
        shop,
        garage,
        tutorial,
        /// <summary>
        /// game maps to "InGame", not "Game".
        /// </summary>
        game,
        pause,
        endScreen,
        failScreen,
        completeScreen
    };

    public mZones zone;
    public int index;

    /// <summary>
    /// Analytics and WebManager receive these names, not the enum names.
    /// </summary>
    readonly string[] zones = new string[] { "Preloader", "Logo", "TitleScreen", "Credits", "Help", "Settings", "MapSelect", "Shop", "Garage", "Tutorial", "InGame", "Pause", "EndScreen", "FailScreen", "CompleteScreen" };

    protected override void OnClick()
    {
        base.OnClick();

        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ClickMoreGamesButton",
                new Dictionary<string, object> { { "Zone", zones[(int)zone] }, { "Index", "_" + index } });

        // Mobile stays in the app and goes to the cross-promotion panel, while other platforms let
        // WebManager handle the zone.
        if (GameManager.isMobilePlatform)
        {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.crosspromotionMoreGames);
        }
        else
        {
            CustomUnitySingletonPersistent<WebManager>.Instance.moreGamesClick(zones[(int)zone]);
        }
    }
}
