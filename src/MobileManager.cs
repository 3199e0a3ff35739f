/*
 * Persistent local singleton for device-level hooks. It routes app quit and app backgrounding to
 * local notification scheduling and reports remote notification clicks to analytics. It also
 * exposes native dialog, rating and preloader entry points.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MobileManager : PersistentLocalSingleton<MobileManager> {

	internal int transitionsForRate = 0;

	protected override void CustomAwake ()
	{
	}

	protected override void CustomStart ()
	{
	}

	/// <summary>
	/// Logs the message and sends a "RemoteNotificationClick" analytics event carrying it under the
	/// "Message" key. Because the method is static, it reaches the AnalyticsManager singleton
	/// rather than this instance.
	/// </summary>
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive){
		print ("The message sent is : " + message);

		//Register the Where was open
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("RemoteNotificationClick",new Dictionary<string, object>{
			{"Message", message},
		});
	}


	#region MobileManager Applications Events Logic
	void OnApplicationQuit(){
		scheduleLocalNotifications();
	}

	/// <summary>
	/// Only entering the paused state schedules notifications; resuming, when paused is false, does
	/// nothing here.
	/// </summary>
	void OnApplicationPause(bool paused){
		if(paused){
			
			//The app lost the visual focus
			
			//schedule notification
			scheduleLocalNotifications();

		}
	}
	#endregion

	#region Local Notifications
	private void scheduleLocalNotifications(){

	}

	#endregion

	void Update(){
	}

	#region Social methods
	/// <summary>
	/// As written, these dialog methods return without invoking onClose or the yes and no
	/// callbacks; the button labels default to "Ok", "No" and "Yes".
	/// </summary>
	public void nativeMessage(string title, string message, Action onClose = null,string ok = "Ok"){
	}

	public void nativeDialog(string title, string message, Action onClose = null,Action onClickNo = null, Action onClickYes = null, string textNo = "No", string textYes = "Yes"){
	}

	//Evaluation
	private void showRatePopUp (string title, string message, System.Action onComplete = null,System.Action onRated = null, System.Action onRemind = null, System.Action onDeclined = null, string textYes = "Rate!", string textLater = "Later", string textNo = "No") {
	}

	public void rateThisApp(){
	}
	#endregion


	#region Preloader
	public void showPreloader (string title = "Loading", string message = "Wait 2 seconds please") {
	}

	public void hidePreloader () {
	}
	#endregion
}
