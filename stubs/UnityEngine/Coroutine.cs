// Stand-in for Unity's coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        /// True while the routine that yielded this must wait.
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until = -1;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal override bool KeepWaiting
        {
            get
            {
                if (until < 0) until = Time.time + seconds;
                return Time.time < until - 1e-4f;
            }
        }
    }

    /// <summary>
    /// Here the routine goes on at the next frame's resume, not at the end of the same frame as in
    /// Unity.
    /// </summary>
    public class WaitForEndOfFrame : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        internal readonly IEnumerator Root;
        internal bool Runs(string method) { return Root != null && Root.GetType().Name.StartsWith("<" + method + ">"); }
        /// <summary>
        /// Unity's Coroutine has no public members; this flag belongs to this stub alone.
        /// </summary>
        public bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            if (routine != null) stack.Push(routine);
            else done = true;
        }

        internal override bool KeepWaiting { get { return !done; } }

        internal void Stop()
        {
            done = true;
            stack.Clear();
            owner.routines.Remove(this);
        }

        /// Runs the routine up to its next wait; `first` is the call from StartCoroutine.
        internal void Resume(bool first)
        {
            if (done) return;
            if (!first)
            {
                YieldInstruction y = waiting as YieldInstruction;
                if (y != null && y.KeepWaiting) return;
            }
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineLoop.Fail(e);
                    Stop();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                waiting = top.Current;
                IEnumerator nested = waiting as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                YieldInstruction y = waiting as YieldInstruction;
                if (y != null && !(y is WaitForEndOfFrame) && !y.KeepWaiting && !(y is WaitForSeconds)) continue;
                return;
            }
            if (stack.Count == 0 && !done) Stop();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        public bool isDone { get { return finished; } }
        /// <summary>
        /// Progress is only 0 or 1 here, while Unity reports values in between as a load goes on.
        /// </summary>
        public float progress { get { return finished ? 1f : 0f; } }
        internal override bool KeepWaiting { get { return !finished; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return loaded; } }
    }
}
