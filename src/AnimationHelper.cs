/*
 * Plays named groups of legacy Animation clips in sequence on every child Animation component,
 * keyed by a caller-chosen group type. AddGroup builds each group as an ordered list of AnimFrag
 * steps. The Play overloads register or drop a finish callback and hand off to StartTask, which
 * stops the previous coroutine task and runs PlayGroupC through Handler.Instance. PlayGroupC plays
 * each step on all children holding that clip, waits out its duration, then fires the callback and
 * clears the group's flag in isPlayings. Subclasses can override BeforePlay, PlayAnimation and
 * CrossFadeAnimation to hook into each play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AnimationHelper<TGroupName> : MonoBehaviour
{

    public enum PlayMethod
    {
        CrossFade,
        Play
    }

    /// <summary>
    /// Filled from GetComponentsInChildren on first use and then kept, so Animation components
    /// added under this object later are not picked up.
    /// </summary>
    Animation[] allAnimations;

    /// <summary>
    /// One step of a group: which clip to play, how to play it (Play or CrossFade), and an optional
    /// wrap mode, speed and fixed wait length. Only the five-argument constructor turns on
    /// useCustomClipLength. The other constructors use speed 1 unless given, a fade of 0.3 seconds
    /// and wrap mode Default, which PlayGroupC treats as leaving the clip's wrap mode alone.
    /// </summary>
    public class AnimFrag
    {
        public string name;
        float speed;
        public PlayMethod method;
        public float fadeTime;
        public bool useCustomClipLength;
        public float length;
        public WrapMode wrapMode;
        public float normalizeTime;
        public EventDelegate onStart;
        public CustomSpeed customSpeed;

        /// <summary>
        /// PlayGroupC reads this for each matching Animation each time the step starts, so a
        /// customSpeed delegate can give a different speed on every play. When the delegate is set,
        /// it overrides the stored speed.
        /// </summary>
        public float Speed
        {
            get
            {
                if (customSpeed != null)
                    return customSpeed();
                return speed;
            }
        }

        public AnimFrag(string name)
        {
            this.name = name;
            this.speed = 1;
            this.method = PlayMethod.Play;
            this.fadeTime = 0.3f;
            this.length = 0;
            this.useCustomClipLength = false;
            this.wrapMode = WrapMode.Default;
			normalizeTime = 0.0f;
        }

        public AnimFrag(string name, WrapMode mode)
        {
            this.name = name;
            this.speed = 1;
            this.method = PlayMethod.Play;
            this.fadeTime = 0.3f;
            this.length = 0;
            this.useCustomClipLength = false;
            this.wrapMode = mode;
			normalizeTime = 0.0f;
        }

        public AnimFrag(string name, float speed)
        {
            useCustomClipLength = false;
            this.name = name;
            this.speed = speed;
            this.method = PlayMethod.Play;
            this.fadeTime = 0.3f;
            this.length = 0;
            this.wrapMode = WrapMode.Default;
			normalizeTime = 0.0f;
        }

        public AnimFrag(string name, PlayMethod method)
        {
            useCustomClipLength = false;
            this.name = name;
            this.speed = 1;
            this.method = method;
            this.fadeTime = 0.3f;
            this.length = 0;
            this.wrapMode = WrapMode.Default;
			normalizeTime = 0.0f;

        }

        public AnimFrag(string name, PlayMethod method, float fadeTime)
        {
            useCustomClipLength = false;
            this.name = name;
            this.speed = 1;
            this.method = method;
            this.fadeTime = fadeTime;
            this.length = 0;
            this.wrapMode = WrapMode.Default;
			normalizeTime = 0.0f;
        }

        public AnimFrag(string name, PlayMethod method, float fadeTime, WrapMode mode)
        {
            useCustomClipLength = false;
            this.name = name;
            this.speed = 1;
            this.method = method;
            this.fadeTime = fadeTime;
            this.length = 0;
            this.wrapMode = mode;
			normalizeTime = 0.0f;
        }

        /// <summary>
        /// Here length is the exact wait in seconds before the next step, and it is used instead of
        /// the clip length worked out from speed.
        /// </summary>
        public AnimFrag(string name, PlayMethod method, float speed, float fadeTime, float length)
        {
            this.name = name;
            this.speed = speed;
            this.method = method;
            this.fadeTime = fadeTime;
            this.useCustomClipLength = true;
            this.length = length;
            this.wrapMode = WrapMode.Default;
			normalizeTime = 0.0f;
        }

        public delegate float CustomSpeed();
    }

    /// <summary>
    /// Ordered steps for each group; the list order is the play order.
    /// </summary>
    Dictionary<TGroupName, List<AnimFrag>> animationGroups = new Dictionary<TGroupName, List<AnimFrag>>();
    /// <summary>
    /// Callbacks that run once a group's last step finishes. Play overloads without a callback
    /// remove any earlier one, so it does not fire for a later play.
    /// </summary>
    Dictionary<TGroupName, OnFinished> onFinishedMethods = new Dictionary<TGroupName, OnFinished>();
    /// <summary>
    /// True while a group's coroutine is running; a missing key reads as not playing.
    /// </summary>
    Dictionary<TGroupName, bool> isPlayings = new Dictionary<TGroupName, bool>();
    public delegate void OnFinished();

    /// <summary>
    /// Returns only the group's first step, or null for an unknown group.
    /// </summary>
    public AnimFrag FindAnimFrag(TGroupName name)
    {
        if (!animationGroups.ContainsKey(name))
            return null;
        List<AnimFrag> frags;
        animationGroups.TryGetValue(name, out frags);
        return frags[0];
    }

    /// <summary>
    /// Appending to an existing name extends that group, so calling this three times with one name
    /// makes a three-step sequence.
    /// </summary>
    public void AddGroup(TGroupName name, AnimFrag frag)
    {
        if (!animationGroups.ContainsKey(name))
        {
            animationGroups.Add(name, new List<AnimFrag>());

        }
        List<AnimFrag> frags;
        animationGroups.TryGetValue(name, out frags);
        frags.Add(frag);

    }

    /// <summary>
    /// PlayMode.StopAll stops the other clips on the same Animation.
    /// </summary>
    protected virtual void PlayAnimation(TGroupName groupName, Animation animation, string name)
    {
        animation.Play(name, PlayMode.StopAll);
    }

    protected virtual void CrossFadeAnimation(TGroupName groupName, Animation animation, string name, float fadeTime)
    {
        animation.CrossFade(name, fadeTime);
    }

    /// <summary>
    /// The previous task is stopped before the new one starts. The group it was playing
    /// (lastPlayName) is marked not playing, because its coroutine will never reach its own end.
    /// </summary>
    void StartTask(TGroupName name, float normalizeTime, float length)
    {
        if (task != null)
        {
            task.Stop();
            isPlayings[lastPlayName] = false;
        }
        task = Handler.Instance.StartCoroutineWrapper(PlayGroupC(name, normalizeTime, length));
    }

    public void Play(TGroupName name)
    {
        StopCoroutine("PlayGroupC");
        onFinishedMethods.Remove(name);
        StartTask(name, 0, 0);
    }

    public void Play(TGroupName name, float normalizeTime)
    {
        StopCoroutine("PlayGroupC");
        onFinishedMethods.Remove(name);
        StartTask(name, normalizeTime, 0);
    }

    public void Play(TGroupName name, float normalizeTime, float length, OnFinished onFinished)
    {
        StopCoroutine("PlayGroupC");
        onFinishedMethods.Remove(name);
        onFinishedMethods[name] = onFinished;
        StartTask(name, normalizeTime, length);
    }

    /// <summary>
    /// Unlike Play, this also stops every child Animation and clears all playing flags before
    /// starting.
    /// </summary>
    public void PlayStop(TGroupName name)
    {
        StopAllCoroutines();
        StopCurrentAnimation();
        onFinishedMethods.Remove(name);
        StartTask(name, 0, 0);
    }

    /// <summary>
    /// Stopping the current animation here clears isPlayings for every group, not just this one.
    /// </summary>
    public void Play(TGroupName name, OnFinished callBack)
    {
        StopCoroutine("PlayGroupC");
        StopCurrentAnimation();
        onFinishedMethods[name] = callBack;
        StartTask(name, 0, 0);
    }

    /// <summary>
    /// Stops coroutines on this component, stops all child Animations and forgets every group's
    /// playing flag.
    /// </summary>
    protected void StopCurrentAnimation()
    {
        StopAllCoroutines();
        if (allAnimations == null)
        {
            allAnimations = gameObject.GetComponentsInChildren<Animation>();
        }
        for (int i = 0; i < allAnimations.Length; i++)
        {
            allAnimations[i].Stop();
        }
        isPlayings.Clear();
    }

    protected virtual void BeforePlay(TGroupName name)
    {

    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown group, after BeforePlay has already run.
    /// normalizeTime and length apply to every step of the group, not only the first.
    /// </summary>
    protected virtual IEnumerator PlayGroupC(TGroupName name, float normalizeTime, float length)
    {
        lastPlayName = name;
        BeforePlay(name);
        List<AnimFrag> animFrags;
        if (!animationGroups.TryGetValue(name, out animFrags))
        {
            throw new KeyNotFoundException();
        }
        isPlayings[name] = true;
        for (int idx = 0; idx < animFrags.Count; )
        {
            AnimFrag frag = animFrags[idx];
            if (frag.onStart != null)
            {
                frag.onStart.Execute();
            }
            if (allAnimations == null)
            {
                allAnimations = gameObject.GetComponentsInChildren<Animation>();
            }
            float duration = 0;
            for (int i = 0; i < allAnimations.Length; i++)
            {
                Animation animation = allAnimations[i];
                {
                    if (animation == null)
                        continue;
                    AnimationClip clip = animation.GetClip(frag.name);
                    if (clip == null)
                        continue;
                    animation[frag.name].speed = frag.Speed;
                    if (frag.wrapMode != WrapMode.Default)
                    {
                        clip.wrapMode = frag.wrapMode;
                        animation[frag.name].wrapMode = frag.wrapMode;
                    }
                    // A non-zero length overrides the step speed so that the part of the clip
                    // after normalizeTime lasts exactly length seconds. For example, a 2 s clip
                    // with normalizeTime 0.5 and length 2 gets speed 2*0.5/2 = 0.5, which
                    // stretches the remaining 1 s to 2 s.
                    if (length != 0)
                    {
                        animation[frag.name].speed = clip.length * (1.0f - normalizeTime)/length;
                    }
                    if (frag.method == PlayMethod.Play)
                    {
						// normalizedTime is written only for a non-zero start; a start of 0 leaves
						// the state's time as it was before Play.
						if(normalizeTime!=0)
                        animation[frag.name].normalizedTime = normalizeTime;
                        PlayAnimation(name, animation, frag.name);
                        // Example: a 3 s clip with normalizeTime 0 and speed 1.5 gives a duration
                        // of 2 s.
                        duration = clip.length * (1.0f - normalizeTime) / animation[frag.name].speed;
                    }
                    else
                    {
                        CrossFadeAnimation(name, animation, frag.name, frag.fadeTime);
                        // The crossfade duration ignores normalizeTime and uses the full clip
                        // length divided by speed.
                        duration = clip.length / animation[frag.name].speed;
                    }
                }
            }
            // When several child Animations hold the clip, duration comes from the last one in the
            // array. A step whose clip none of them has waits 0 s unless it has a custom length.
            yield return new WaitForSeconds(frag.useCustomClipLength ? frag.length : duration);
            idx++;
        }
        OnFinished callBack;
        // The callback runs before the playing flag is cleared, so IsPlaying still reports true
        // for this group inside it.
        if (onFinishedMethods.TryGetValue(name, out callBack) && callBack != null)
        {
            callBack();
        }
        isPlayings[name] = false;
        yield break;

    }
    /// <summary>
    /// For each step, adds either the custom length or the raw clip length, ignoring speed,
    /// normalizeTime and crossfades; throws KeyNotFoundException for an unknown group. Example:
    /// steps on 1.2 s and 0.8 s clips give 2.0. Unlike PlayGroupC, it queries the child Animations
    /// afresh for each step.
    /// </summary>
    public float GetTotalGroupTime(TGroupName name)
    {

        List<AnimFrag> animFrags;
        if (!animationGroups.TryGetValue(name, out animFrags))
        {
            throw new KeyNotFoundException();
        }
        float time = 0;
        foreach (AnimFrag frag in animFrags)
        {
            Animation[] anis = gameObject.GetComponentsInChildren<Animation>();
            float duration = 0;
            foreach (Animation ani in anis)
            {
                if (ani == null)
                    continue;
                AnimationClip clip = ani.GetClip(frag.name);
                if (clip == null)
                    continue;
                duration = clip.length;
            }
            time += frag.useCustomClipLength ? frag.length : duration;
        }
        return time;
    }

    public bool IsPlaying(TGroupName name)
    {
        if (!isPlayings.ContainsKey(name))
            return false;
        else
            return isPlayings[name];
    }

    float getLength(string name)
    {
        AnimationClip clip = animation.GetClip(name);
        return clip.length;
    }

    /// <summary>
    /// Sets the default wrap mode on each child Animation component.
    /// </summary>
    public void ChangeAllWrapMode(WrapMode mode)
    {
        Animation[] allAni = GetComponentsInChildren<Animation>();
        foreach (Animation anim in allAni)
        {
            anim.wrapMode = mode;
        }
    }

    /// <summary>
    /// Set at the start of PlayGroupC; StartTask reads it to clear the flag of the group it
    /// interrupts.
    /// </summary>
    protected TGroupName lastPlayName;
    jalriNor.Async.CoroutineTask task;

    void FixedUpdate()
    {

    }
}
