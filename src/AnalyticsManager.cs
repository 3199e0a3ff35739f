/*
 * Gives screens one persistent singleton to report purchases, custom events and navigation to, and
 * UserInterface calls changeScreen on every screen and panel change. Every method starts by
 * returning at once in debug builds and in the Unity editor.
 */
using PlayFab;
using UnityEngine;
using System.Collections.Generic;
using PlayFab.ClientModels;

// Facade pattern
/// <summary>
/// Analytics manager.
/// </summary>
public class AnalyticsManager : CustomUnitySingletonPersistent<AnalyticsManager> {
	
	#region Unity Functions
	protected override void Start() {
		// Nothing to do
	}
	#endregion
	
	#region sending events
	public void Transaction(
		string productId, 
		decimal amount, 
		string currency, 
		string iOSreceipt = null, 
		string AndroidSignature = null
	)
	{
		if (Debug.isDebugBuild || Application.isEditor)
			return;
	}

    //Facade methods
    public void SendEventHit (string customEventName, IDictionary<string,object> eventData )
	{
		if (Debug.isDebugBuild || Application.isEditor)
			return;
	}
    public void changeScreen(string customEventName, IDictionary<string, object> eventData)
    {
        if (Debug.isDebugBuild || Application.isEditor)
            return;
    }

    #endregion
}
