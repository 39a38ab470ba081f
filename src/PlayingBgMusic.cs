/*
 * Counts a repeating timer only while started and while music is enabled; each time the timer
 * reports done, it restarts with a random interval from min to max.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;

public class PlayingBgMusic : SingletonScript<PlayingBgMusic> 
{
    private const float min = 7.0f;
    private const float max = 14.0f;
    private bool running = false;
    private TimeAcc timer = new TimeAcc(min, false);

    void Update()
    {
        if (!running || !BFSetting.ToggleMusic)
        {
            return;
        }

        if (timer.Update())
        {
            timer.Reset(Random.Range(min, max));
        }
    }

    public void Play()
    {
        running = true;
       
    }

    public void Stop()
    {
        running = false;
    }
}
