/*
 * Measures elapsed seconds on the unscaled real-time clock. Begin or Reset stores the start, and
 * Duration returns the seconds since then.
 */
using UnityEngine;

namespace Util
{
    /// <summary>
    /// 按真实时间计时，不受 timeScale 影响
    /// </summary>
    public class RealTimeCounter
    {
        private float startTime;

        public void Begin()
        {
            startTime = Time.realtimeSinceStartup;
        }

        public float Duration()
        {
            return Time.realtimeSinceStartup - startTime;
        }

        public void Reset()
        {
            Begin();
        }
    }
}
