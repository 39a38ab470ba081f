/*
 * A singleton eases Unity's global time scale between two values with DOTween and runs an optional
 * callback when the ease ends.
 */
using UnityEngine;
using DG.Tweening;
using System.Timers;

///时间流速改变效果
public class TimeScaleEffect : jalriNor.Unity.SingletonScript<TimeScaleEffect>
{
    public float timeScale = 0;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    ///从from到to，duration过程中，最终执行callback回调函数 easy可设置过渡效果
    public void SlowMotion(float from = 0.55f, float to = 1.0f, float duration = 1, Ease easy = Ease.InOutQuint, TweenCallback onCompleted = null)
    {
        DOTween.To(value =>
        {
            timeScale = value;
            // The field keeps the raw eased value, while the engine gets it clamped to 0..1, so to
            // = 1.2 leaves Time.timeScale at 1.
            Time.timeScale = Mathf.Clamp01(value);
        }, from, to, duration).SetEase(easy).onComplete = () =>
        {
            if (onCompleted != null)
            {
                onCompleted();
            }
        };
    }
}
