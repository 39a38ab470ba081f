/*
 * Adds up elapsed time and fires once per duration, keeping the overshoot. Example: duration 1,
 * acc 0.98, plus a delta of 0.05 fires and leaves 0.03.
 */
using UnityEngine;

/// <summary>
/// 时间累加器：每过duration秒Update返回一次true
/// </summary>
public class TimeAcc
{
    public float duration;
    public bool ignoreTimeScale;
    public float acc;

    public TimeAcc(float duration, bool ignoreTimeScale = true)
    {
        this.duration = duration;
        this.ignoreTimeScale = ignoreTimeScale;
    }

    public bool Update()
    {
        return Update(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
    }

    public bool Update(float delta)
    {
        acc += delta;
        if (acc >= duration)
        {
            // Fires at most once per call, so a delta spanning several durations carries the rest
            // into later calls.
            acc -= duration;
            return true;
        }
        return false;
    }

    public void Reset(float duration)
    {
        this.duration = duration;
        acc = 0;
    }
}
