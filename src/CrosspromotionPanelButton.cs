/*
 * One row in the more-games list. setButton stores a thumb index, fills the image through
 * CrosspromotionManager and fills the title. A click reports the index and link to analytics and
 * opens the link.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrosspromotionPanelButton : BaseUIButtonScript
{

    /// <summary>
    /// Stays 0 until setButton is called, so a click before that uses the first thumb.
    /// </summary>
    private int index;
    public Image image;
    public Text title;

    protected override void OnClick()
    {
        base.OnClick();
        // An index at or past the thumb count falls back to the first thumb's link.
        string mLink = (CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count > index) ? 
            CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].link.platformValue :
            CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[0].link.platformValue;

        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("MoreGamesCrosspromotionButtonClick",
            new Dictionary<string, object> { { "Index", "_" + index }, { "Link", mLink } });

        Utils.OpenURL(mLink);
    }

    public void setButton(int i)
    {
        index = i;
        
        PersistentLocalSingleton<CrosspromotionManager>.Instance.setSpriteImage(image, index);
        
        // Reads thumbs[index] with no fallback, so i must be below the thumb count.
        title.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].name;
    }
}
