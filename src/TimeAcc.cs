using UnityEngine;

/// <summary>
/// 计时累加器：每累计满 duration 秒，Update 返回一次 true
/// ignoreTimeScale 为 true 时按真实时间累计（慢动作时也照常走）
/// </summary>
public class TimeAcc
{
    public float duration;
    public float acc;
    private bool ignoreTimeScale;

    public TimeAcc(float duration, bool ignoreTimeScale = false)
    {
        this.duration = duration;
        this.ignoreTimeScale = ignoreTimeScale;
    }

    public bool Update()
    {
        return Update(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
    }

    public bool Update(float deltaTime)
    {
        acc += deltaTime;
        if (acc >= duration)
        {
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
