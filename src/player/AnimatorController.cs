using UnityEngine;
using brinenor.unity.extension;

namespace Player
{
    /// <summary>
    /// plays the fighter's actions on its Animator.
    /// </summary>
    public class AnimatorController : BaseMonoBehaviour
    {
        /// <summary>
        /// the fighting idle every action goes back to.
        /// </summary>
        public const string ReadyState = "idle_fighting";

        [HideInInspector]
        public Animator mAnimator;

        void Awake()
        {
            mAnimator = GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// leave the warm-up: the animator goes on to the fighting idle.
        /// </summary>
        public void Ready()
        {
            mAnimator.SetBool(AnimParam.isready, true);
            mAnimator.SetTrigger(AnimParam.t_to_idle_fighting);
        }

        public void PlayReady()
        {
            Play(ReadyState);
        }

        public void CrossFadeReady(float fadeTime)
        {
            CrossFade(ReadyState, fadeTime);
        }

        public void Play(string action)
        {
            mAnimator.Play(action, 0, 0);
        }

        public void CrossFade(string action, float fadeTime)
        {
            mAnimator.CrossFade(action, fadeTime, 0, 0);
        }

        /// <summary>
        /// how far the current action has played: 1 at its end.
        /// </summary>
        public float NormalizedTime
        {
            get { return mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime; }
        }
    }
}
