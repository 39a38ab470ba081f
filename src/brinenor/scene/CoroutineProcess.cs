using System.Collections;

namespace brinenor.scene
{
    public class CoroutineProcess : IProcess
    {
        private IEnumerator iEnumerator;
        private bool isFinished = false;

        public CoroutineProcess(IEnumerator iEnumerator)
        {
            this.iEnumerator = iEnumerator;
        }

        #region IProcess Members
        public IEnumerator Excec()
        {
            this.isFinished = false;
            if (!this.iEnumerator.IsNull())
            {
                while (this.iEnumerator.MoveNext())
                {
                    yield return this.iEnumerator.Current;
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
