/*
 * Shows the average frame rate over each half-second window on this object's UILabel, coloured red
 * below 10, yellow below 30 and green otherwise.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    private float accum;
    private int frames;
    private float timeleft;
    private float updateInterval = 0.5f;

    void Start()
    {
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds timeScale/deltaTime, so at timeScale 1 and 60 frames per second the
        // average is 60; at timeScale 0.5 the shown value halves.
        accum += Time.timeScale / Time.deltaTime;
        frames++;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            string text = string.Format("{0:F2} FPS", fps);
            GetComponent<UILabel>().text = text;

            if (fps < 10)
            {
                GetComponent<UILabel>().color = Color.red;
            }
            else if (fps < 30)
            {
                GetComponent<UILabel>().color = Color.yellow;
            }
            else
            {
                GetComponent<UILabel>().color = Color.green;
            }

            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}
