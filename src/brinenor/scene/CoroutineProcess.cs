/*
 * Adapts any IEnumerator into a load step of weight 1. It passes on every yield of the routine and
 * reports progress 0 until the routine is exhausted, then 1.
 */
using System.Collections;

namespace brinenor.scene
{
    public class CoroutineProcess : IProcess
    {
        private IEnumerator routine;
        private bool isFinished = false;

        public CoroutineProcess(IEnumerator routine)
        {
            this.routine = routine;
        }

        #region IProcess Members
        public IEnumerator Excec()
        {
            this.isFinished = false;
            // A null routine counts as done at once, and the step still yields one final time.
            if (!this.routine.IsNull())
            {
                while (this.routine.MoveNext())
                {
                    yield return this.routine.Current;
                }
            }
            this.isFinished = true;
            yield return null;
        }

        public float GetProgress()
        {
            return this.isFinished ? 1 : 0;
        }

        public int GetWeight()
        {
            return 1;
        }
        #endregion
    }
}
