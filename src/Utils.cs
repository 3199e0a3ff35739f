/*
 * Static helpers the scripts share: switching groups of objects on and off, showing or hiding an
 * object at once or after a delay timed by UnScaledTime, setting alpha on every Graphic under an
 * object, finding a dictionary key by its value, and setting one axis of a transform's position or
 * rotation. The tween helpers play no animation; they only change activation and run the end
 * action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Utils
{
    public static void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

    public static void SetActive(IList<GameObject> gameObjects, bool value)
    {
        foreach (GameObject gObject in gameObjects)
        {
            // Null entries are skipped rather than stopping the loop.
            if (gObject != null)
                gObject.SetActive(value);
        }
    }

    /// <summary>
    /// The object at index takes the value and every other its opposite; a null index matches none.
    /// </summary>
    public static void SetActive(IList<GameObject> gameObjects, bool value, int? index)
    {
        // Four objects, value true, index 2: only the third becomes active; with index null all
        // four get false.
        for (int i = 0; i < gameObjects.Count; i++)
        {
            if (gameObjects[i] != null)
                gameObjects[i].SetActive(i == index ? value : !value);
        }
    }

    /// <summary>
    /// After the delay (real time when ignoreTimeScale), shows the object when forward, then runs
    /// endAction with it.
    /// </summary>
    public static void playTween(GameObject gObject, bool forward, Action<GameObject> endAction = null, bool ignoreTimeScale = false, float delay = 0)
    {
        Action play = () =>
        {
            if (forward)
                gObject.SetActive(true);

            if (endAction != null)
                endAction(gObject);
        };

        // With no delay the object changes and endAction runs before playTween returns; otherwise
        // UnScaledTime runs play later.
        if (delay <= 0)
            play();
        else if (ignoreTimeScale)
            UnScaledTime.Instance.setDelay(delay, play);
        else
            UnScaledTime.Instance.setDelayDependent(delay, play);
    }

    public static void setVisibleTween(GameObject gObject, bool value)
    {
        if (value)
            playTween(gObject, true);
        else
            playTween(gObject, false, (endObject) => { endObject.SetActive(false); });
    }

    public static void setActiveTween(GameObject gObject, bool value)
    {
        setVisibleTween(gObject, value);
    }

    public static void SetAlpha(GameObject gObject, float alpha)
    {
        // The true argument includes inactive children, so hidden parts come back with the new
        // alpha.
        foreach (Graphic graphic in gObject.GetComponentsInChildren<Graphic>(true))
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }

        // Only the object's own AlphaCollector gets the value, not ones on its children.
        AlphaCollector alphaCollector = gObject.GetComponent<AlphaCollector>();
        if (alphaCollector != null)
            alphaCollector.alpha = alpha;
    }

    public static bool IsNullOrWhiteSpace(string value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    public static TKey GetKey<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TValue value)
    {
        foreach (KeyValuePair<TKey, TValue> pair in dictionary)
        {
            if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
                return pair.Key;
        }
        // No match gives default(TKey), e.g. null for strings or 0 for ints, which cannot be told
        // from a real key of that value; with several matches, the first in enumeration order
        // wins.
        return default(TKey);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return UnityEngine.Object.Instantiate(prefab, parent.transform);
    }

    public static void setLocalPositionX(Transform transform, float x)
    {
        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
    }

    public static void setLocalPositionY(Transform transform, float y)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
    }

    public static void shiftPositionY(Transform transform, float dY)
    {
        setLocalPositionY(transform, transform.localPosition.y + dY);
    }

    public static void setEulerY(Transform transform, float y)
    {
        // eulerAngles is the world rotation, so under a rotated parent this differs from setting
        // the local angle; Unity hands angles back in 0..360, so shifting 350 by 20 reads back as
        // 10.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, y, transform.eulerAngles.z);
    }

    public static void setEulerZ(Transform transform, float z)
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
    }

    public static void shiftEulerY(Transform transform, float dY)
    {
        setEulerY(transform, transform.eulerAngles.y + dY);
    }

    /// <summary>
    /// a - b wrapped into -180..180 degrees.
    /// </summary>
    public static float ShortAngleDifDeg(float a, float b)
    {
        // For a = 10, b = 350: 10 − 350 + 180 = −160, Repeat gives 200, minus 180 is 20, the short
        // way round rather than −340.
        return Mathf.Repeat(a - b + 180f, 360f) - 180f;
    }
}
