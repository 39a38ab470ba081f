/*
 * Runs queued load steps one after another inside a coroutine and reports a weighted progress
 * fraction from 0 to 1. Callers queue steps with AddProcess as a callback, an IProcess or an
 * IEnumerator. They then either call BeginProgress, which starts the coroutine on this component,
 * or step through PreLoad themselves. Progress adds the weights of completed steps to the current
 * step's weight times its own fraction, divided by the total weight.
 */
using brinenor.scene;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

namespace brinenor.scene
{
    public abstract class BaseLoadingHelper<T> : SingletonScript<T> where T :  SingletonScript<T>
    {
        /// <summary>
        /// Wraps a plain callback as a step of weight 1 whose progress is 0 until the callback has
        /// run and 1 afterwards.
        /// </summary>
        public class DelegateProcess : IProcess
        {
            private EventDelegate.Callback callback;
            private bool isFinished;

            public DelegateProcess(EventDelegate.Callback callback)
            {
                this.callback = callback;
            }

            #region IProcess Members

            /// <summary>
            /// The callback runs synchronously on the first MoveNext, and then the step yields
            /// once, so the runner reads a progress of 1 before moving on.
            /// </summary>
            public IEnumerator Excec()
            {
                isFinished = false;
                callback();
                isFinished = true;
                yield return null;
            }

            public float GetProgress()
            {
                return isFinished ? 1 : 0;
            }

            public int GetWeight()
            {
                return 1;
            }

            #endregion IProcess Members
        }

        public bool isLoadingFinished = false;
        private int total;
        private int loadedNum;
        private List<IProcess> processes = new List<IProcess>();
        private float progress;

        public float Progress
        {
            get
            {
                return progress;
            }
        }

        public void AddProcess(EventDelegate.Callback callback)
        {
            this.processes.Add(new DelegateProcess(callback));
        }

        public void AddProcess(IProcess process)
        {
            this.processes.Add(process);
        }

        public void AddProcess(IEnumerator routine)
        {
            this.processes.Add(new CoroutineProcess(routine));
        }

        protected void BeginProgress()
        {
            StartCoroutine(ProcessC());
        }

        public virtual void OnFinished()
        {
            this.isLoadingFinished = true;
        }

        public virtual IEnumerator PreLoad()
        {
            return ProcessC();
        }

        private IEnumerator ProcessC()
        {
            // Puts time back at normal speed before any step runs, because waits measured in
            // scaled time would never end at a time scale of 0.
            Time.timeScale = 1;
            int totWeight = 0;
            for (int i = 0; i < this.processes.Count; i++)
            {
                totWeight += this.processes[i].GetWeight();
            }

            this.progress = 0;

            this.total = totWeight;
            this.loadedNum = 0;
            for (int i = 0; i < this.processes.Count; i++)
            {
                IProcess process = this.processes[i];
                IEnumerator steps = process.Excec();
                if (steps != null)
                {
                    while (steps.MoveNext())
                    {
                        // Example: with weights 1, 3 and 1 the total is 5. During the second step
                        // at progress 0.5, loadedNum is 1, so progress is (1 + 3 * 0.5) / 5 = 0.5.
                        progress = Mathf.Min(1f, (this.loadedNum * 1f + process.GetWeight() * process.GetProgress()) / this.total);
                        yield return steps.Current;
                    }
                    // A step's full weight is counted only after its enumerator ends. A step whose
                    // Excec returns null is passed over and its weight is never added.
                    this.IncreaseProgress(process.GetWeight());
                }
            }
        }

        /// <summary>
        /// This is public, so callers can also advance progress by hand. The division uses the
        /// total that ProcessC last computed.
        /// </summary>
        public void IncreaseProgress(int inc)
        {
            this.loadedNum += inc;
            this.progress = Mathf.Min(1f, ((float)this.loadedNum) / this.total);
        }
    }
}
