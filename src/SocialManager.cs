/*
 * Persistent local singleton offering Facebook init and login, a Twitter share and a page like.
 * The two Action fields are typed for the init and login callbacks.
 */
using UnityEngine;
using System;

public class SocialManager : PersistentLocalSingleton<SocialManager> {
	private Action onFacebookInit;
	private Action onFacebookLogin;
	protected override void CustomStart ()
	{
	}

	public void facebookInit(Action onComplete = null){
	}
	
	public void facebookLogin(Action onComplete = null){
	}

	void OnPluginFacebookInit ()
	{

	}

	void OnFocusChanged(bool focus){

	}

	#region Share Methods
	public void shareOnTwitter(){

	}

	public void likePage(){
	}
	#endregion
}
