using System.Collections;
using UnityEngine;

namespace jalriNor.Async
{
    /// Waits in a coroutine by real time, whatever Time.timeScale is (the game paused, slowed).
    public class WaitForRealSeconds : IEnumerator
    {
        private float endTime;

        public WaitForRealSeconds(float seconds)
        {
            endTime = Time.realtimeSinceStartup + seconds;
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return Time.realtimeSinceStartup < endTime;
        }

        public void Reset()
        {
        }
    }
}
