/*
 * Persistent local singleton implementing AdProviderInterface that reports no ad of any kind as
 * ready and ignores show and hide calls.
 */
using UnityEngine;
using System;

public class ChartboostCustomManager : PersistentLocalSingleton<ChartboostCustomManager>, AdProviderInterface {


	/// <summary>
	/// This overrides the base Start. In the editor it returns immediately, and on a device it
	/// reaches the end without doing any other work.
	/// </summary>
	protected override void Start ()
	{
		if (Application.isEditor) {
			return;
		}		
		
	}
	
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
	
	public bool onBackPressed ()
	{
		return false;
	}
	
	public void showVideo (string placement, Action onRewardAction)
	{
	}
	#endregion
	
	void Update () {
	}
}
