/*
 * Starts the test fight load half a second after the scene starts, unless the game launch flow set
 * isFromGameLaunch.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using jalriNor.Unity;
using Game;

public class PlayingTest : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        if (!GlobalConfig.Instance.isFromGameLaunch)
        {
            PlayingLoadingHelper.Instance.TestLoad();
        }
    }

    void Update()
    {
    }
}
