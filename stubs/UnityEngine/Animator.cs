// Stand-in for UnityEngine.Animator and its clips: remembers the state played or cross-faded, its speed and
// parameters, and advances the state's normalized time each frame; a state's length is that of the controller's
// clip of the same name (1 s when there is none). A trigger that the controller leads from plays its state; a clip's
// events are sent to the object as its state's time passes them. Nothing moves.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        internal readonly Dictionary<string, string> triggers = new Dictionary<string, string>();
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        public AnimationEvent[] events = new AnimationEvent[0];
        public void AddEvent(AnimationEvent e) { events = new List<AnimationEvent>(events) { e }.ToArray(); }
    }

    public class AnimationClipPair
    {
        public AnimationClip originalClip;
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
                    foreach (AnimationClip c in runtimeAnimatorController.animationClips) pairs.Add(new AnimationClipPair { originalClip = c });
                return pairs.ToArray();
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;
        public float length;
        public bool IsName(string stateName) { return name == stateName; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// No state runs until Play or a trigger names one, unlike Unity, which starts in the
        /// controller's default state.
        /// </summary>
        AnimatorStateInfo state = new AnimatorStateInfo { length = 1f };

        /// From a view: the controller's clips, "name length" each, and its triggers, "trigger state" each.
        internal string[] clips
        {
            set
            {
                List<AnimationClip> list = new List<AnimationClip>();
                foreach (string c in value) list.Add(new AnimationClip { name = c.Split(' ')[0], length = float.Parse(c.Split(' ')[1], CultureInfo.InvariantCulture) });
                Controller().animationClips = list.ToArray();
            }
        }
        internal string[] triggers { set { foreach (string t in value) Controller().triggers[t.Split(' ')[0]] = t.Split(' ')[1]; } }
        RuntimeAnimatorController Controller() { return runtimeAnimatorController ?? (runtimeAnimatorController = new RuntimeAnimatorController()); }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = new AnimatorStateInfo { name = stateName, normalizedTime = normalizedTime, length = ClipLength(stateName) };
        }
        /// <summary>
        /// Unity blends into the state over transitionDuration; this stub ignores it and switches
        /// at once.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f)
        {
            Play(stateName, layer, normalizedTime);
        }
        /// <summary>
        /// The layer is ignored, and a state set by Play shows here at once; Unity shows it only
        /// after the Animator's next update.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return state; }

        float ClipLength(string stateName)
        {
            AnimationClip c = Clip(stateName);
            return c != null && c.length > 0 ? c.length : 1f;
        }

        AnimationClip Clip(string stateName)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                    if (c != null && c.name == stateName) return c;
            return null;
        }

        void Update()
        {
            if (runtimeAnimatorController != null)
                foreach (KeyValuePair<string, string> t in runtimeAnimatorController.triggers)
                    if (GetBool(t.Key)) { parameters[t.Key] = false; Play(t.Value); }
            if (state.name == null) return;
            float before = state.normalizedTime * state.length;
            state.normalizedTime += Time.deltaTime * speed / state.length;
            AnimationClip clip = Clip(state.name);
            if (clip != null)
                foreach (AnimationEvent e in clip.events)
                    if (before < e.time && e.time <= state.normalizedTime * state.length) SendMessage(e.functionName);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
    }
}
