using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads the cross-promotion thumbs, each once, and hands them to the images that show them.
/// </summary>
public class CrosspromotionManager : PersistentLocalSingleton<CrosspromotionManager> {

	private readonly Dictionary<string, LoadImageFromUrl> thumbImages = new Dictionary<string, LoadImageFromUrl>();

	public void setSpriteImage(Image image, int index)
	{
		CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
		{
			// An index past the thumbs list falls back to the first thumb, as the links do.
			List<LocalDataObject.CrossPromotionSettings.GameThumb> thumbs = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs;
			string url = (thumbs.Count > index) ? thumbs[index].thumb : thumbs[0].thumb;

			if (!thumbImages.ContainsKey(url))
				thumbImages[url] = new LoadImageFromUrl(this, url);

			thumbImages[url].setSpriteImage(image);
		});
	}
}
