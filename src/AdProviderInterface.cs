using System;

/// <summary>
/// What every ad provider offers to the game.
/// </summary>
public interface AdProviderInterface
{
	bool hasBanner ();
	void showBanner (string bannerAlignment, Action onClickAction);
	void hideBanner ();
	bool hasInterstitial ();
	void showInterstitial (Action onClickAction);
	bool hasVideo (string placement);
	void showVideo (string placement, Action onRewardAction);
}
