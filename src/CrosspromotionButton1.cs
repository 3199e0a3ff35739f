/*
 * Cross-promotion button for one thumb slot. At Start, CrosspromotionManager fills the Image for
 * that index. A click, once local data has loaded, reads the slot's platform link, reports it to
 * analytics and opens it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrosspromotionButton1 : BaseUIButtonScript
{

    public int index;
    public Image image;

    private void Start()
    {
        PersistentLocalSingleton<CrosspromotionManager>.Instance.setSpriteImage(image, index);
    }

    protected override void OnClick()
    {
        base.OnClick();
        // Before local data loads, the click does nothing beyond the base handling.
        if (CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded)
        {
            // An index at or past the thumb count falls back to the first thumb's link.
            string mLink = ((CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count > index) ? 
                CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].link.platformValue :
                CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[0].link.platformValue);

            // The index is sent as a string with a leading underscore, for example "_2".
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("PanelCrosspromotionButtonClick",
                new Dictionary<string, object> { { "Index", "_" + index }, { "Link", mLink } });
            Utils.OpenURL(mLink);
        }
    }
}
