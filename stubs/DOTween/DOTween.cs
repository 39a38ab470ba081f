// Stand-in for DOTween (DG.Tweening): tweens of a float stepped each frame by game time (Time.deltaTime, as DOTween's
// default update), eased, then onComplete. Runs on a hidden object kept across scenes, made on first use.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<T>(T value);

    /// <summary>
    /// Only four easings exist in this stub, where DOTween defines many more; Evaluate eases any
    /// value other than Linear and InOutQuint, Unset included, as OutQuad.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad, InOutQuint }

    /// <summary>
    /// This stub's tween has only onComplete; the delays, loops, pausing and killing that DOTween
    /// tweens support are absent.
    /// </summary>
    public class Tween
    {
        public TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
        internal float duration, elapsed;

        internal virtual void Apply(float eased) { }

        /// Advances by dt; true once the tween has ended.
        internal bool Step(float dt)
        {
            elapsed = Mathf.Min(elapsed + dt, duration);
            float t = duration <= 0 ? 1 : elapsed / duration;
            Apply(Evaluate(ease, t));
            if (t < 1) return false;
            if (onComplete != null) onComplete();
            return true;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuint:
                    return t < 0.5f ? 16 * t * t * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 5) / 2;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal float from, to;
        internal DOSetter<float> setter;

        internal override void Apply(float eased) { setter(from + (to - from) * eased); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            Tweener t = new Tweener { setter = setter, from = startValue, to = endValue, duration = duration };
            setter(startValue);
            TweenRunner.Get().tweens.Add(t);
            return t;
        }
    }

    /// The hidden object that steps the tweens each frame.
    public class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        internal readonly List<Tween> tweens = new List<Tween>();

        internal static TweenRunner Get()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            return runner;
        }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
                if (t.Step(dt)) tweens.Remove(t);
        }
    }
}
