/*
 * Persistent singleton that tracks time and per-frame delta from the real-time clock, so
 * Time.timeScale does not affect them. It also runs callbacks after a number of frames or after a
 * delay, using coroutines on its own GameObject. Its static properties read zero outside play
 * mode.
 */
using System;
using System.Collections;
using UnityEngine;

public class UnScaledTime : CustomUnitySingletonPersistent<UnScaledTime> {
    private float sTime;
    private float sDeltaTime;
    public static float deltaTime {
        get { return !Application.isPlaying ? 0f : Instance.sDeltaTime; }
    }
    public static float time {
        get { return !Application.isPlaying ? 0f : Instance.sTime; }
    }
    void Update() {
        var realtimeSinceStartup = Time.realtimeSinceStartup;
        // Clamped to at most 1 second: the first frame has sTime 0, and after a 3-second stall
        // deltaTime still reads 1.
        sDeltaTime = Mathf.Clamp01(realtimeSinceStartup - sTime);
        sTime = realtimeSinceStartup;
    }
    public void WaitOneFrame(Action onComplete) {
        StartCoroutine(WaitOneFrameEnum(onComplete));
    }

    public static IEnumerator WaitOneFrameEnum(Action onComplete) {
        // There are seven yields, so onComplete runs seven frames after the coroutine starts.
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        onComplete();
    }
    public void setDelay(float delay, Action onComplete) {
        StartCoroutine(WaitForRealTime(delay, onComplete));
    }
    public static IEnumerator WaitForRealTime(float delay, Action onComplete) {
        var pauseEndTime = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseEndTime) { 
            yield return 0; 
        }
        onComplete();
    }





    //做一些依赖于时间主线程的事
    public void setDelayDependent(float delay,Action onComplete) {
        StartCoroutine(doSomethingInAWhile(delay, onComplete));
    }
    IEnumerator doSomethingInAWhile(float delay,Action onComplete) {
        // Unlike WaitForRealTime, this wait follows scaled time, so a timeScale of 0 holds the
        // callback back.
        yield return new WaitForSeconds(delay);
        onComplete();
    }
}
