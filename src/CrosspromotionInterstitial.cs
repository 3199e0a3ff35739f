/*
 * Interstitial that shows one cross-promoted game each time it is enabled. It advances a game
 * index that BaseDataManager holds, so the rotation carries over between showings. That index
 * picks the image, the title and the link. Showings and clicks both go to analytics, and a click
 * leaves the panel before opening the link.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrosspromotionInterstitial : BaseUIButtonScript
{
    public Image image;
    public Text title;

    /// <summary>
    /// The index lives on the persistent BaseDataManager, not on this component, so every instance
    /// and every enable share one counter.
    /// </summary>
    int index
    {
        get
        {
            return CustomUnitySingletonPersistent<BaseDataManager>.Instance.crosspromotionGameIndex;
        }
        set
        {
            CustomUnitySingletonPersistent<BaseDataManager>.Instance.crosspromotionGameIndex = value;
        }
    }

    protected void OnEnable()
    {
        // The work waits until local data is available, because the game count and thumbs come
        // from it.
        CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
        {
            // Advances before showing, so the stored value is the last game shown. Example: with a
            // maximum of 3 and a stored 2, this shows game 0.
            index = (index + 1) % CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotionInterstitialMaxGames;

            PersistentLocalSingleton<CrosspromotionManager>.Instance.setSpriteImage(image, index);
            // An index at or past the thumb count falls back to the first thumb, for the title and
            // the link alike.
            title.text = ((CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count > index) ?
                CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].name :
                CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[0].name);

            string mLink = ((CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count > index) ?
                CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].link.platformValue :
                CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[0].link.platformValue);

            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("CrosspromotionInterstitialShow",
                new Dictionary<string, object> { { "Index", "_" + index }, { "Link", mLink } });
        });
    }

    protected override void OnClick()
    {
        base.OnClick();

        // Before local data loads, the click does nothing beyond the base handling.
        if (CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded)
        {
            string mLink = ((CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count > index) ?
                 CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].link.platformValue :
                CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[0].link.platformValue);

            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("CrosspromotionInterstitialClick",
                new Dictionary<string, object> { { "Index", "_" + index }, { "Link", mLink } });
            // Goes back a panel first, then opens the link.
            CustomUnitySingleton<UserInterface>.Instance.backToPanel();
            Utils.OpenURL(mLink);
        }
    }
}
