/*
 * Keeps the window at a 2:1 width-to-height ratio. Once the ratio has been off by more than one
 * pixel for a second of accumulated frame time, it resizes to 2:1 and keeps the current fullscreen
 * mode.
 */
using UnityEngine;

public class BasicScreenUpdate : MonoBehaviour
{
    private float time;

    void Start()
    {
        time = 0;
    }

    void Update()
    {
        int ss_width = Screen.width;
        int ss_height = Screen.height;

        if (ss_width > (ss_height * 2) + 1)
        {
            time += Time.deltaTime;
            if(time >= 1)
            { 
                // Too wide: keeps the height and narrows the width, so 1920x800 becomes 1600x800.
                int width = ss_height * 2;
                int height = ss_height;
                Screen.SetResolution(width, height, Screen.fullScreen);
            }
        }
        else if(ss_width < (ss_height * 2) - 1)
        {
            time += Time.deltaTime;
            if (time >= 1)
            {
                int width = ss_width;
                // Too tall: keeps the width and halves it, so 1600x1000 becomes 1600x800; an odd
                // width rounds the height down.
                int height = ss_width / 2;
                Screen.SetResolution(width, height, Screen.fullScreen);
            }
        }
        else
        {
            // time resets only once the ratio is within range, so the resize repeats each frame
            // until the screen matches.
            time = 0;
        }
    }
}
