// Stand-in for UnityEngine.Animator and its clips: remembers what is played; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    public class AnimationClipPair
    {
        public AnimationClip originalClip;
        public AnimationClip overrideClip;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        public AnimationClipPair[] clips
        {
            get
            {
                List<AnimationClipPair> pairs = new List<AnimationClipPair>();
                if (runtimeAnimatorController != null)
                    foreach (AnimationClip c in runtimeAnimatorController.animationClips) pairs.Add(new AnimationClipPair { originalClip = c, overrideClip = c });
                return pairs.ToArray();
            }
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }
}
