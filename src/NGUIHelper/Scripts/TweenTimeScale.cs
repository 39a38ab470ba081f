/*
 * Each tween update sets Time.timeScale by a linear blend of from and to. Example: from 1 to 0.2
 * at factor 0.5 gives 0.6.
 */
using UnityEngine;

namespace NGUIHelper.Scripts
{
    /// <summary>
    /// 渐变Time.timeScale（自身不受timeScale影响）
    /// </summary>
    public class TweenTimeScale : UITweener
    {
        public float from = 1f;
        public float to = 1f;

        void Awake()
        {
            ignoreTimeScale = true;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            Time.timeScale = Mathf.Lerp(from, to, factor);
        }
    }
}
