/*
 * Plays the fist-touch animation on the child AnimatorController, waits for it to end, returns to
 * the ready pose and starts the game through GameLoop.
 */
using System.Collections;
using UnityEngine;
using brinenor.unity.extension;
using Game;
using Player;

namespace zalderel.cenima
{
    /// <summary>
    /// the fist bump before a round; when it ends the round begins.
    /// </summary>
    public class FistTouchAnimator : BaseMonoBehaviour
    {
        public const string FistTouch = "fist_touch";

        public void Play()
        {
            // Stops a run already in progress, so only the latest Play reaches BeginGame.
            StopAllCoroutines();
            StartCoroutine(PlayC());
        }

        IEnumerator PlayC()
        {
            AnimatorController animator = GetComponentInChildren<AnimatorController>();
            animator.CrossFade(FistTouch, 0.15f);
            // The first reading of NormalizedTime comes one frame after the cross-fade call.
            yield return null;
            while (animator.NormalizedTime < 1f)
            {
                yield return null;
            }
            animator.CrossFadeReady(0.15f);
            GameLoop.Instance.BeginGame();
        }
    }
}
