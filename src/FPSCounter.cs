/*
 * Counts frames per second from Unity's rendered-frame count and real time; the constructor starts
 * a TimedAction that holds the recompute callback, and Update must be called regularly to advance
 * it.
 */
using UnityEngine;
using GameBasic;

public class FPSCounter
{
    public const float DEFAULT_REFRESH_TIME = 0.25f;

    private TimedAction updater;

    private int frameRendered;
    private float time;

    public int fps;

    public FPSCounter()
    {
        fps = 0;
        frameRendered = Time.renderedFrameCount;
        time = Time.realtimeSinceStartup;
        updater = new TimedAction(delegate
        {
            float timeNow = Time.realtimeSinceStartup - time;
            // A non-positive elapsed time is replaced by the interval, so the division below never
            // divides by zero.
            timeNow = timeNow > 0 ? timeNow : updater.interval;
            fps = (int)((Time.renderedFrameCount - frameRendered) / timeNow);
            time = Time.realtimeSinceStartup;
            frameRendered = Time.renderedFrameCount;
        }, 0f, DEFAULT_REFRESH_TIME);
        updater.Start();
        Debug.LogError(fps);
    }

    public float UpdateInterval
    {
        get
        {
            return updater.interval;
        }
        set
        {
            updater.interval = value;
        }
    }

    public void Update()
    {
        updater.Update();
    }

}
