// Stand-in for UnityEngine's legacy Animation component and its states: the clips (set from a view), the clip
// playing, each state's speed, wrap mode and normalized time, advanced each frame as the Animator stand-in does
// (a clip without a length lasts 1 s). A clip played once stops at its end and rewinds. Nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        internal AnimationClip clip;
        public float speed = 1f;
        public WrapMode wrapMode;
        public float normalizedTime;
    }

    public class Animation : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in clips)
                if (c != null && c.name == name) return c;
            return null;
        }

        /// The state of the named clip, null when the component has no such clip.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (states.TryGetValue(name, out s)) return s;
                AnimationClip clip = GetClip(name);
                if (clip == null) return null;
                return states[name] = new AnimationState { clip = clip, wrapMode = clip.wrapMode };
            }
        }

        public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            playing = s;
            return true;
        }

        public bool CrossFade(string name, float fadeLength = 0.3f) { return Play(name); }

        public void Stop()
        {
            if (playing != null) playing.normalizedTime = 0f;
            playing = null;
        }

        void Update()
        {
            if (playing == null) return;
            playing.normalizedTime += Time.deltaTime * playing.speed / (playing.clip.length > 0 ? playing.clip.length : 1f);
            WrapMode mode = playing.wrapMode != WrapMode.Default ? playing.wrapMode : wrapMode;
            if (playing.normalizedTime < 1f || mode == WrapMode.Loop || mode == WrapMode.PingPong) return;
            if (mode == WrapMode.ClampForever) playing.normalizedTime = 1f;
            else Stop();
        }
    }
}
