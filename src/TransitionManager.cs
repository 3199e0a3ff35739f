/*
 * Lets only one screen or scene navigation run at a time, through one Transition object and a
 * lock. While the lock is held, new requests are ignored and touch input is disabled through
 * EventSystemCustomManager.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager>{
	public Transition transition;
	private bool _isLocked;
	
	protected override void Start ()
	{
		transition.gameObject.SetActive(false);
	}
	#region Navigate to Screen
	public bool isLocked{
		get{
			return _isLocked;
		}
		set{
			_isLocked = value;
			
			EventSystemCustomManager.Instance.setTouchInput(!value);
		}
	}
	
	/// <summary>
	/// A screen lock lasts until endNavigateToScreen is called. A scene lock is released by
	/// endTransition, which is passed to loadScene as its callback.
	/// </summary>
	public void navigateToScreen(Action endAction){
		if(!isLocked){
			isLocked = true;
			transition.loadScreen(endAction);
		}
	}
	

	public void endNavigateToScreen(Action endAction){
		if(isLocked){
			isLocked = false;
			transition.endLoadScreen(endAction);
		}
	}
	#endregion
	
	#region Navigate to Scene
	public void navigateToScene(string sceneName){
		if(!isLocked){
			isLocked = true;
			transition.loadScene(sceneName,endTransition);
		}
	}
	
	private void endTransition(){
		isLocked = false;
	}
	
	public void nextScene() {
		// The next scene is requested as the string of the next build index: for example, index 2
		// of 5 scenes requests "3", and at index 4 nothing happens.
		if (SceneManager.GetActiveScene ().buildIndex + 1 < SceneManager.sceneCountInBuildSettings) {
			navigateToScene((SceneManager.GetActiveScene().buildIndex + 1).ToString());
		}
	}
	#endregion
}
