/*
 * Manages which screen is shown and, within it, a stack of panels whose bottom entry is a base
 * panel and whose top is panelList[panelIndex]. One lock flag, which also switches touch input off
 * through EventSystemCustomManager, lets only one animated navigation run at a time. changeScreen
 * locks and swaps screens in the middle of a TransitionManager transition, setBasePanel then sets
 * the new stack root and opens any first panel requested, and setPanelEnabled ends the transition
 * and releases the locks. goToPanel, backToPanel and backToStart push and pop panels with tweens
 * and unlock when the last tween ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UserInterface : CustomUnitySingleton<UserInterface>
{
	public GameObject storePanel;
	public GameObject transactionCompletePanel;
    public GameObject rewardCompletePanel;
    public GameObject crosspromotionMoreGames;
    public GameObject crosspromotionInterstitial;
    public GameObject exitPanel;

    public int defaultScreen;
	public GameObject[] screenObjects;
	public Sprite[] flags;
	public Dictionary<string, Sprite> flagSprites { get; set; }
    
    private int currentScreen = 0;
    private int panelIndex = 0;
    private List<GameObject> panelList = new List<GameObject>();
    private GameObject screenFirstPanel;
	
	private AudioListener _audioListener;
	/// <summary>
	/// Component lookups are cached on first access.
	/// </summary>
	public AudioListener audioListener { get { return _audioListener = _audioListener ?? GetComponent<AudioListener>(); } }
    
	private Canvas _canvas;
    public Canvas canvas { get { return _canvas = _canvas ?? GetComponent<Canvas>(); } }

    private CanvasScaler _canvasScaler;
    public CanvasScaler canvasScaler { get { return _canvasScaler = _canvasScaler ?? GetComponent<CanvasScaler>(); } }

    private bool transitionActive = false;
    /// <summary>
    /// Setting the lock also disables touch input for as long as it is held.
    /// </summary>
    private bool interfaceLoked
    {
        set
        {
            _interfaceLoked = value;
            CustomUnitySingletonPersistent<EventSystemCustomManager>.Instance.setTouchInput(!_interfaceLoked);
        }
        get
        {
            return _interfaceLoked;
        }
    }
    private bool _interfaceLoked = false;

    protected override void CustomAwake ()
	{
        flagSprites = new Dictionary<string, Sprite>();
		foreach (Sprite flag in flags)
		{
			// Keyed by sprite name; a later sprite with the same name replaces an earlier one.
			flagSprites[flag.name] = flag;
		}
		
		audioListener.enabled = false;
        interfaceLoked = false;

        transitionActive = false;

        Utils.SetActive(screenObjects, true, defaultScreen);
        currentScreen = defaultScreen;
    }
    public bool onBackButton()
    {
        // The ad manager is consulted only on a frame where Escape was pressed, and its result
        // decides whether the press counts.
        return Input.GetKeyDown(KeyCode.Escape) && PersistentLocalSingleton<GlobalAdManager>.Instance.onBackPressed();
    }

    //Interface methods
    public void changeScreen(int screen, GameObject firstPanel = null, Action endAction = null)
	{
        // Calls that arrive while locked or mid-transition are dropped, not queued.
        if (!interfaceLoked && !transitionActive)
        {
            interfaceLoked = true;
            transitionActive = true;

            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.changeScreen("NavigateToScreen",
            new Dictionary<string, object> { 
                    { "Screen", screen}, 
                    { "Panel", firstPanel != null ? firstPanel.name : "NONE" }});

            screenFirstPanel = firstPanel;
            CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScreen(() =>
            {
                // The swap runs inside the transition: it hides the old screen, deactivates every
                // stacked panel, empties the stack and shows the new screen, leaving both locks
                // set until setPanelEnabled.
                screenObjects[currentScreen].SetActive(false);
                currentScreen = screen;
                Utils.SetActive(panelList, false);
                panelList = new List<GameObject>();
                panelIndex = 0;

                audioListener.enabled = false;
                screenObjects[currentScreen].SetActive(true);

                if (endAction != null)
                    endAction();
            });
        }
    }
    public void setPanelEnabled(Action pEndTransition = null)
    {
        if (transitionActive)
        {
            // Locks are released only when TransitionManager's closing animation ends, and the
            // rate prompt check runs before the caller's callback.
            CustomUnitySingletonPersistent<TransitionManager>.Instance.endNavigateToScreen(() =>
            {
                interfaceLoked = false;
                transitionActive = false;

                PersistentLocalSingleton<MobileManager>.Instance.rateThisApp();
                if (pEndTransition != null)
                    pEndTransition();
            });
        }
    }
    public bool isFistPanel()
    {
        return panelIndex == 0;
    }
    public void setBasePanel(GameObject basePanel)
	{
        // The stack restarts with basePanel alone, which may be null.
        panelList = new List<GameObject> { basePanel };
        if (basePanel != null)
            Utils.setVisibleTween(basePanel, true);

        panelIndex = 0;

        if (screenFirstPanel != null)
        {
            // The lock is released because goToPanel refuses while locked; goToPanel locks again
            // for its own animation while transitionActive stays set.
            interfaceLoked = false;
            goToPanel(screenFirstPanel);
            screenFirstPanel = null;
        }
	}
	public void setNewBasePanel(GameObject basePanel, Action endAction = null)
	{
		if (!interfaceLoked)
        {
            interfaceLoked = true;

            Action secondEndAnim = () =>
            {
                interfaceLoked = false;

                if (endAction != null)
                    endAction();
            };

            Action firstEndAnim = () =>
            {
                // Lower panels of the old stack are dropped from the list; only the top one was
                // tweened out and deactivated.
                panelList = new List<GameObject> { basePanel };
                panelIndex = 0;

                if (basePanel != null)
                {
                    Utils.playTween(basePanel, true, (gameObject) =>
                    {
                        secondEndAnim();
                    });
                }
                else
                {
                    secondEndAnim();
                }
            };

            if (panelList[panelIndex] == null)
            {
                firstEndAnim();
            }
            else
            {
                Utils.playTween(panelList[panelIndex], false, (gameObject) =>
                {
                    panelList[panelIndex].SetActive(false);

                    firstEndAnim();
                });
            }
        }
    }
	public void goToPanel(GameObject panel, Action endAction = null)
	{
        // A null panel is ignored and leaves the lock unchanged.
        if (!interfaceLoked && panel != null)
        {
            interfaceLoked = true;

            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.changeScreen("NavigateToPanel",
                new Dictionary<string, object> {
                    { "Screen", currentScreen},
                    { "Panel", panel.name }});

            // Example: stack [A] at index 0, goToPanel(B) tweens A out, deactivates it, makes the
            // stack [A, B] at index 1, then tweens B in.
            Action firstEndAnim = () =>
            {
                panelList.Add(panel);
                panelIndex++;

                Utils.playTween(panel, true, (gameObject) =>
                {
                    interfaceLoked = false;

                    if (endAction != null)
                        endAction();
                });
            };

            if (panelList[panelIndex] == null)
            {
                firstEndAnim();
            }
            else if (panel != panelList[panelIndex])
            {
                Utils.playTween(panelList[panelIndex], false, (gameObject) =>
                {
                    panelList[panelIndex].SetActive(false);

                    firstEndAnim();
                });
            }
            else
            {
                interfaceLoked = false;
            }
        }
    }
	public void backToPanel(Action endAction = null)
	{
        if (!interfaceLoked && panelIndex > 0)
        {
            interfaceLoked = true;

            Action firstEndAnim = () =>
            {
                interfaceLoked = false;

                if (endAction != null)
                    endAction();
            };

            // Example: stack [A, B] at index 1: B tweens out, is removed, the index drops to 0,
            // and A tweens back in.
            Utils.playTween(panelList[panelIndex], false, (gameObject) =>
            {
                panelList[panelIndex].SetActive(false);
                panelList.RemoveAt(panelIndex);

                panelIndex--;
   
                if (panelIndex >= 0 && panelList[panelIndex] != null)
                {
                    Utils.playTween(panelList[panelIndex], true, (gameObject2) =>
                    {
                        firstEndAnim();
                    });
                }
                else
                {
                    firstEndAnim();
                }
            });
        }
    }
    public void backToStart(Action endAction = null) 
    {
        if (!interfaceLoked && panelIndex > 0)
        {
            interfaceLoked = true;

            Action firstEndAnim = () =>
            {
                interfaceLoked = false;

                if (endAction != null)
                    endAction();
            };

            // Example: stack [A, B, C] at index 2: C tweens out, RemoveRange(1, 2) leaves [A], and
            // A tweens in; B needs no tween because pushing C already deactivated it.
            Utils.playTween(panelList[panelIndex], false, (gameObject) =>
            {
                panelList[panelIndex].SetActive(false);
                panelList.RemoveRange(1, panelIndex);

                panelIndex = 0;

                if (panelList[panelIndex] != null)
                {
                    Utils.playTween(panelList[panelIndex], true, (gameObject2) =>
                    {
                        firstEndAnim();
                    });
                }
                else
                {
                    firstEndAnim();
                }
            });
        }
    }
    public bool isPanelActive(GameObject panel) 
    {
         // True only for the top of the stack.
         return panelList[panelIndex] == panel;
    }

    public void completeTransaction(bool result)
    {
        goToPanel(transactionCompletePanel);
        // The toggle is set at once, while the push animates, and even when goToPanel refused the
        // push because the interface was locked.
        transactionCompletePanel.GetComponent<CustomToggleElements>().value = result;
    }
}
