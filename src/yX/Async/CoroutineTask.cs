using System.Collections;
using UnityEngine;

namespace yX.Async
{
    /// The same task under the older namespace.
    public class CoroutineTask : jalriNor.Async.CoroutineTask
    {
        public CoroutineTask(MonoBehaviour owner, IEnumerator routine) : base(owner, routine)
        {
        }
    }
}
