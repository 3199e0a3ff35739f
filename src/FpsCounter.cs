/*
 * Shows the average frame rate on a sibling Text, refreshed every half second. The text turns red
 * below 10, yellow below 30, and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
    float timeleft;
    float accum = 0;
    int frames = 0;
    const float updateInterval = 0.5f;

    void Start()
    {
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's rate, scaled by timeScale, and divides by the frame count at the end
        // of the interval. Example: 30 frames at 1/60 s each give 60 FPS.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            string format = string.Format("{0:F2} FPS", fps);
            GetComponent<Text>().text = format;

            if (fps < 10)
            {
                GetComponent<Text>().color = Color.red;
            }
            else if (fps < 30)
            {
                GetComponent<Text>().color = Color.yellow;
            }
            else
            {
                GetComponent<Text>().color = Color.green;
            }

            // Restarts the interval and clears the running totals after each display.
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }

    }
}
