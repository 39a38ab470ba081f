/*
 * Counts frames and, each time the one-second TimeAcc fires, writes the count to the label and
 * starts again from zero.
 */
using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// 调试用：把每秒帧数写到label上
/// </summary>
public class FpsMonitor : SingletonScript<FpsMonitor>
{
    public UILabel label;
    private int frames;
    /// <summary>
    /// TimeAcc ignores time scale by default, so the count stays per real second even when time is
    /// slowed.
    /// </summary>
    private TimeAcc acc = new TimeAcc(1f);

    protected override void Awake()
    {
        IsDontDestroy = true;
        base.Awake();
    }

    void Update()
    {
        frames++;
        if (acc.Update())
        {
            if (label != null)
                label.text = "FPS:" + frames;
            frames = 0;
        }
    }
}
