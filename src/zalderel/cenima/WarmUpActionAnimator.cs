using UnityEngine;
using brinenor.unity.extension;
using Player;

namespace zalderel.cenima
{
    /// <summary>
    /// the fighter's warm-up before the fight: it plays one of the warm-up actions.
    /// </summary>
    public class WarmUpActionAnimator : BaseMonoBehaviour
    {
        public string[] actions = { "idle_warmup" };

        public void Play()
        {
            GetComponentInParent<AnimatorController>().CrossFade(actions[Random.Range(0, actions.Length)], 0.15f);
        }
    }
}
