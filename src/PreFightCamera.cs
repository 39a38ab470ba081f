using System.Collections;
using UnityEngine;
using jalriNor.Unity;
using Game;

/// <summary>
/// the camera's sweep over the arena before the first round; the round girl comes in when it ends.
/// </summary>
public class PreFightCamera : SingletonScript<PreFightCamera>
{
    public const string Sweep = "pre_fight";

    public Camera preCamera;
    public Animator animator;

    public void Go()
    {
        // Calling Go again restarts the sweep instead of running two at once.
        StopAllCoroutines();
        StartCoroutine(GoC());
    }

    IEnumerator GoC()
    {
        if (preCamera != null)
        {
            preCamera.enabled = true;
        }
        if (animator != null)
        {
            animator.Play(Sweep, 0, 0);
            // One frame passes after Play so the state info reports the new state, not the
            // previous one.
            yield return null;
            while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return null;
            }
        }
        // Without an animator the camera turns off at once and the round girl starts straight
        // away.
        if (preCamera != null)
        {
            preCamera.enabled = false;
        }
        ShowGirl.Instance.Go(GlobalData.Instance.curRound);
    }
}
