/*
 * Opens outbound links for a "more games" button and a cobrand button, picking the cobrand by the
 * serialized cobrand enum value.
 */
using UnityEngine;
using System;

public class WebManager : CustomUnitySingletonPersistent<WebManager> {
	
	public string moreGamesUrl;
	public Cobrands cobrand;
	public enum Cobrands{
		simple,
		dailyfreegames,
		gamesfree,
		gamesxl,
		fog,
		jsoftj,
		myPlayYard,
		nowgamez,
		trochoivui,
		y8,
		kibaGames,
	}


	/// <summary>
	/// The three static arrays run parallel to Cobrands and are indexed by its integer value. Each
	/// must keep eleven entries in enum order.
	/// </summary>
	public static string[] cobrandUrls = new string[]{
		"",
		"http://www.dailyfreegames.com/",
		"http://gamesfree.com/",
		"http://www.gamesxl.com/",
		"http://www.freeonlinegames.com/",
		"http://jsoftj.com/",
		"",
		"http://www.nowgamez.com/",
		"http://trochoivui.com/",
		"http://www.y8.com/",
		"http://www.kibagames.com/"
	};

	public static string[] cobrandSpriteName = new string[]{
		"",
		"DAILYFREEGAMES",
		"GAMESFREE",
		"GAMESXL",
		"",
		"JSOFTJ",
		"",
		"NOWGAMEZ",
		"TROCHOIVUI",
		"Y8",
		"KIBAGAMES",
	};

	public static string[] cobrandName = new string[]{
		"SIMPLE",
		"DAILYFREEGAMES",
		"GAMESFREE",
		"GAMESXL",
		"FOG",
		"JSOFTJ",
		"MYPLAYYARD",
		"NOWGAMEZ",
		"TROCHOIVUI",
		"Y8",
		"KIBAGAMES",
	};

	protected override void CustomAwake ()
	{
	}

	public void moreGamesClick(string  gameZone){

		// Only the first enum value, simple, gives "simple"; every other cobrand is tagged
		// "cobrand".
		string cobrandType = (int)cobrand == 0 ? "simple" : "cobrand";

		// Spaces in the app title become underscores, so "Space Run" becomes "Space_Run", and
		// gameZone follows a pipe.
		Utils.OpenURL (moreGamesUrl + "?utm_campaign=" + LocalDataManager.Instance.appNameTitle.Replace (" ", "_") + "&utm_source=' + window.location.hostname.replace('www','') + '&utm_medium=game_referral&utm_content=" + cobrandType + "|" + gameZone);
	}

	public void cobrandClick(){
		Utils.OpenURL (cobrandUrls[(int)cobrand]);
	}
}
