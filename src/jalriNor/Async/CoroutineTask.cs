/*
 * Starts the routine on the owner at construction, through a wrapper that clears IsRunning when
 * the routine ends. Stop halts the wrapper early through the owner.
 */
using System.Collections;
using UnityEngine;

namespace jalriNor.Async
{
    /// A coroutine started on a MonoBehaviour that can be stopped from outside.
    public class CoroutineTask
    {
        private MonoBehaviour owner;
        private IEnumerator routine;
        private Coroutine coroutine;

        public bool IsRunning { get; private set; }

        public CoroutineTask(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            IsRunning = true;
            coroutine = owner.StartCoroutine(Wrap());
        }

        private IEnumerator Wrap()
        {
            yield return routine;
            IsRunning = false;
        }

        public void Stop()
        {
            if (IsRunning && owner != null)
            {
                owner.StopCoroutine(coroutine);
            }
            // IsRunning is cleared even when the owner is gone, so later Stop calls do nothing.
            IsRunning = false;
        }
    }
}
