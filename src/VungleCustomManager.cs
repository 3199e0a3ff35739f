/*
 * Persistent local singleton implementing AdProviderInterface. Its availability checks return
 * false for any placement, and its show and hide calls return without touching the given
 * callbacks.
 */
using System;
using UnityEngine;

public class VungleCustomManager : PersistentLocalSingleton<VungleCustomManager>, AdProviderInterface
{

	#region AdProviderInterface implementation

	public bool hasBanner ()
	{
		return false;
	}

	public void showBanner (string bannerAlignment, Action onClickAction)
	{

	}

	public void hideBanner ()
	{

	}

	public bool hasInterstitial ()
	{
		return false;
	}

	public void showInterstitial (Action onClickAction)
	{

	}

	public bool hasVideo (string placement)
	{
		return false;
	}

	public void showVideo (string placement, Action onRewardAction)
	{
	}
	#endregion
}
