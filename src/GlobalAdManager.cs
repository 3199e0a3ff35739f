using UnityEngine;

/// <summary>
/// Holds the ad provider objects.
/// </summary>
public class GlobalAdManager : PersistentLocalSingleton<GlobalAdManager> {

	public GameObject[] adProviderObjects;

	/// <summary>
	/// True unless a provider that handles the back press itself took it.
	/// </summary>
	public bool onBackPressed ()
	{
		foreach (GameObject adProviderObject in adProviderObjects) {
			ChartboostCustomManager chartboost = adProviderObject.GetComponent<ChartboostCustomManager> ();
			if (chartboost != null && chartboost.onBackPressed ()) {
				return false;
			}
		}
		return true;
	}
}
