/*
 * Wraps PlayFab client calls behind callbacks and logs in on demand. Each data request goes
 * through connect, which runs the request at once when a client session exists and otherwise first
 * logs in with the device identifier as a custom id. A failed login and a failed request both
 * reach the same onFail with PlayFab's error message. Logging stays silent while logInfo is false.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

public static class PlayFabConnector {
	#region PlayFab Login
	// Logs in the device as a PlayFab player using the device unique identifier.
	// A new player account is created if one does not already exist.
	private static bool logInfo = false;

	static void Log(System.Object message) {
		if (logInfo) {
			Debug.Log(message);
		}
	}

	/// <summary>
	/// With CreateAccount set, an unknown device id gets a new account instead of an error;
	/// NewlyCreated only changes what is logged.
	/// </summary>
	public static void Login(Action onSuccess, Action<string> onFail) {
		Log("PlayFabConnector.Login: try to log in...");
		LoginWithCustomIDRequest request = new LoginWithCustomIDRequest {
			CreateAccount = true,
			CustomId = DeviceIdGenerator.deviceUniqueIdentifier
		};

		PlayFabClientAPI.LoginWithCustomID(request, (LoginResult result) => {
			Log("PlayFabConnector.Login: Got PlayFabID: " + result.PlayFabId);
			
			if (result.NewlyCreated) {
				Log("PlayFabConnector.Login: (new account)");
			}
			else {
				Log("PlayFabConnector.Login: (existing account)");
			}

			if (onSuccess != null)
				onSuccess();
		}, (PlayFabError error) => {
			Log("PlayFabConnector.Login: Error logging in player with custom ID:");
			Log(error.ErrorMessage);

			if (onFail != null)
				onFail(error.ErrorMessage);
		});
	}
	#endregion
	#region connections
	public static void getPublisherData (string[] keys, Action<Dictionary<string, string>> onSuccess, Action<string> onFail) {
		connect(() => {
			// Only the listed keys are requested, and result.Data is passed to onSuccess
			// unchanged.
			PlayFabClientAPI.GetPublisherData(
				new GetPublisherDataRequest {
					Keys = new List<string>(keys)
				},
				(GetPublisherDataResult result) => {
					Log("PlayFabConnector.getPublisherData: Got the following data:");
					foreach (string key in result.Data.Keys) {
						Log(key + ": " + result.Data[key]);
					}
					
					onSuccess (result.Data);
				},
				(PlayFabError error) => {
					Log("PlayFabConnector.getPublisherData: Got error getting PublisherData:");
					Log(error.ErrorMessage);
					
					onFail (error.ErrorMessage);
				}
			);
		}, onFail);
	}

	public static void getAllClientTitleData(Action<Dictionary<string, string>> onSuccess, Action<string> onFail)
	{
		connect(() => {
			// The request sets no Keys, so all client title data comes back in one dictionary.
			GetTitleDataRequest request = new GetTitleDataRequest();
			PlayFabClientAPI.GetTitleData(request, (GetTitleDataResult result) =>
			{
				Log("PlayFabConnector.getAllClientTitleData: Got the following titleData:");
				foreach(var eachKeyVal in result.Data)
				{
					Log(eachKeyVal.Key + ": " + eachKeyVal.Value);
				}
				
				onSuccess(result.Data);
			}, (PlayFabError error) =>
			{
				Log("PlayFabConnector.getAllClientTitleData: Got error getting titleData:");
				Log(error.ErrorMessage);
				
				onFail(error.ErrorMessage);
			});
		}, onFail);	
	}

	/**
	 * Handles the connections to the services provided by PlayFab.
	 */
	private static void connect(Action onSuccess, Action<string> onFail) {
		Log("PlayFabConnector.connect: try to connect...");
		// An existing session skips login; otherwise the request continues only from Login's
		// success callback.
		if (PlayFabClientAPI.IsClientLoggedIn()) {
			Log("PlayFabConnector.connect: the user is already loged in");
			onSuccess();
		} else {
			Login(
				() => {
					Log("PlayFabConnector.connect: the user has loged in!");
					onSuccess();
				}, onFail
			);
		}
	}
	#endregion
}
