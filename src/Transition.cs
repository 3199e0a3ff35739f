/*
 * Drives a full-screen transition overlay made of a background, a title and a loading indicator,
 * each shown and hidden with Utils.playTween. loadScreen and endLoadScreen cover a change inside
 * the current scene: the first brings the overlay in and calls back, the second takes it out and
 * deactivates it. loadScene covers a scene change: once the background is in, LoadScene loads the
 * target asynchronously, waits for LocalDataManager's first load, then hides the overlay and runs
 * the stored end action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transition : MonoBehaviour
{
    //Public data
    public GameObject backGameObject;
    public GameObject titleGameObject;
    public GameObject loadGameObject;
    internal LoadingAnimation loadAnimation;

    //Private data
    private Action endAction;
    private string sceneName;
    private bool isFirstTransitionDone = false;

    //Transition interface
    public void loadScreen(Action endAction)
    {
        gameObject.SetActive(true);

        Utils.playTween(backGameObject, true, (arg) =>
        {
            // The 0.3 s unscaled delay starts when the background tween ends, so endAction runs
            // while the title tween is still playing.
            UnScaledTime.Instance.setDelay(0.3f, () =>
            {
                if (endAction != null)
                    endAction();
            });

            Utils.playTween(titleGameObject, true);
        });
    }
    public void endLoadScreen(Action endAction)
    {
        // Title starts hiding 0.3 s after the background begins its outward tween.
        UnScaledTime.Instance.setDelay(0.3f, () => { Utils.playTween(titleGameObject, false); });

        Utils.playTween(backGameObject, false, (arg) =>
        {
            gameObject.SetActive(false);

            if (endAction != null)
                endAction();
        }, true, 0.7f);
    }
    public void loadScene(string pSceneName, Action pEndAction)
    {
        gameObject.SetActive(true);
        endAction = pEndAction;
        sceneName = pSceneName;

        Utils.playTween(backGameObject, true, (arg) =>
        {
            isFirstTransitionDone = true;
            Utils.playTween(titleGameObject, true);
            Utils.playTween(loadGameObject, true);

            StartCoroutine(LoadScene());
        });

        loadAnimation = loadGameObject.GetComponent<LoadingAnimation>();
        if (loadAnimation != null)
            loadAnimation.StartAnimation();

    }
    private IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(0.5f);

        int sceneIndex;
        // A numeric name is treated as a build index: "2" loads build index 2, "Menu" loads by
        // name.
        AsyncOperation async = int.TryParse(sceneName, out sceneIndex) ? SceneManager.LoadSceneAsync(sceneIndex) : SceneManager.LoadSceneAsync(sceneName);
        if (async != null)
        {
            while (!async.isDone || !isFirstTransitionDone)
            {
                yield return null;
            }

            // The new scene stays covered until LocalDataManager reports its first load finished,
            // from PlayFab or from the cache.
            while (CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded == false)
                yield return null;

            if (loadAnimation != null)
                loadAnimation.StopAnimation();

            yield return new WaitForSeconds(0.1f);

            Utils.playTween(loadGameObject, false);
            // The background hides only after the title tween ends; deactivation and endAction
            // follow the background tween.
            Utils.playTween(titleGameObject, false, (arg) =>
            {
                Utils.playTween(backGameObject, false, (arg2) =>
                {
                    gameObject.SetActive(false);

                    if (endAction != null)
                        endAction();
                });
            });
        }
    }
}
