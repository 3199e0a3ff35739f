/*
 * Builds a test table with one row per entry of GlobalAdManager's adProviderObjects. It wires each
 * row's buttons to that provider's show calls and repaints the row's availability labels every
 * frame. Rows and providers are matched only by index.
 */
using UnityEngine;

public class AdTestScript : MonoBehaviour {

	public UIDynamicTable table;
	void Start(){
		// The loop below reads elementsList[0] to elementsList[number-1], so it relies on refresh
		// having produced that many rows.
		table.number = GlobalAdManager.Instance.adProviderObjects.Length;
		table.refresh();

		for (int i = 0; i < table.number; i++) {
			// Each delegate needs its own copy. Otherwise all of them would capture the one shared
			// loop variable and, when clicked, read its final value, which equals number and is
			// past the end of adProviderObjects.
			int index = i;

			table.elementsList[i].GetComponent<AdTestElement>().title.text = GlobalAdManager.Instance.adProviderObjects[i].name;

			//Buttons
			table.elementsList[i].GetComponent<AdTestElement>().bannerButton.GetComponent<BaseUIButtonScript>().onClickAction = delegate(GameObject a) {
				// Test clicks use fixed arguments: banners go to "BottomCenter", video gets an
				// empty placement, and no click or reward callback is passed.
				GlobalAdManager.Instance.adProviderObjects[index].GetComponent<AdProviderInterface>().showBanner("BottomCenter", null);

			};

			table.elementsList[i].GetComponent<AdTestElement>().interstitialButton.GetComponent<BaseUIButtonScript>().onClickAction = delegate(GameObject a) {
				GlobalAdManager.Instance.adProviderObjects[index].GetComponent<AdProviderInterface>().showInterstitial(null);

			};

			table.elementsList[i].GetComponent<AdTestElement>().videoButton.GetComponent<BaseUIButtonScript>().onClickAction = delegate(GameObject a) {
				GlobalAdManager.Instance.adProviderObjects[index].GetComponent<AdProviderInterface>().showVideo(string.Empty, null);

			};
		}

	}

	/// <summary>
	/// Each provider is queried twice per label, once for the text and once for the color: true
	/// paints a green TRUE and false a red FALSE. Video is checked for "rewardedVideo", not the
	/// empty placement the button sends.
	/// </summary>
	void Update () {
		for (int i = 0; i < table.number; i++) {
			table.elementsList[i].GetComponent<AdTestElement>().bannerText.text = GlobalAdManager.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasBanner() ? "TRUE" : "FALSE";
			table.elementsList[i].GetComponent<AdTestElement>().bannerText.color = GlobalAdManager.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasBanner() ? Color.green : Color.red;

			table.elementsList[i].GetComponent<AdTestElement>().interstitialText.text = GlobalAdManager.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasInterstitial() ? "TRUE": "FALSE";
			table.elementsList[i].GetComponent<AdTestElement>().interstitialText.color = GlobalAdManager.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasInterstitial() ? Color.green : Color.red;

			table.elementsList[i].GetComponent<AdTestElement>().videoText.text = GlobalAdManager.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasVideo("rewardedVideo") ? "TRUE" : "FALSE";
			table.elementsList[i].GetComponent<AdTestElement>().videoText.color = GlobalAdManager.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasVideo("rewardedVideo") ? Color.green : Color.red;

		}
	}
}
