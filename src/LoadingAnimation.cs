/*
 * Shows a row of points filling in one by one and then starting over, every 0.15 seconds.
 * StartAnimation begins from all points hidden. StopAnimation ends the cycle with all points
 * shown. Enabling hides them all, and disabling stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour
{

    public GameObject[] points;

    int indexPoint;

    protected void OnEnable() {
        // -1 means the first step shows point 0.
        indexPoint = -1;
        Utils.SetActive(points, false);
    }

    protected void OnDisable() {
        StopAllCoroutines();
    }

    public void StartAnimation()
    {
        StopAllCoroutines();
        indexPoint = -1;
        Utils.SetActive(points, false);
        
        StartCoroutine(updateAnim());
    }

    public void StopAnimation()
    {
        StopAllCoroutines(); 

        // Stopping leaves every point shown.
        Utils.SetActive(points, true);
    }

    IEnumerator updateAnim() {
        while(isActiveAndEnabled) {
            // Example: with 3 points the index goes 0, 1, 2, 0, so one, two, then three points
            // show before the cycle restarts.
            indexPoint = (indexPoint + 1) % points.Length;

            for(int i=0;i<points.Length;i++) {
                Utils.setActiveTween(this.points[i],(i <= indexPoint));
            }
            
            yield return new WaitForSeconds(0.15f);
        }
    }
}
