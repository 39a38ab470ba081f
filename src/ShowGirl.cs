using System.Collections;
using UnityEngine;
using brinenor.ui;
using UI.DALMEDOR;

/// <summary>
/// the round girl: she walks the ring with the round's card between rounds; when she is done the round's countdown starts.
/// </summary>
public class ShowGirl : SingletonComponent<ShowGirl>
{
    public const string Walk = "walk";

    public bool isEnd = true;
    public GameObject model;
    public Animator animator;

    public void Go(int round)
    {
        // isEnd is cleared before the walk starts, so End acts once per Go.
        isEnd = false;
        StopAllCoroutines();
        StartCoroutine(GoC());
    }

    IEnumerator GoC()
    {
        if (model != null)
        {
            model.SetActive(true);
        }
        if (animator != null)
        {
            animator.Play(Walk, 0, 0);
            yield return null;
            while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return null;
            }
        }
        End();
    }

    public void End()
    {
        // End can come both from the walk's end and from outside. The guard opens the game page
        // only once.
        if (isEnd)
        {
            return;
        }
        isEnd = true;
        // Called from outside, this stops the walk that would otherwise call End again.
        StopAllCoroutines();
        if (model != null)
        {
            model.SetActive(false);
        }
        PageManager.Instance.ForceShow<PageGamePlay>(true, true);
    }
}
