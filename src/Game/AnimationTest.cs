/*
 * Half a second after start, it triggers the animation test load, but only when the launch scene
 * has not set isFromGameLaunch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Manager;
using brinenor.unity.extension;
using Debug = yX.Devs.Logger;

namespace Game {
	public class AnimationTest : BaseMonoBehaviour{

		IEnumerator Start(){
			yield return new WaitForSeconds(0.5f);
			if(!GlobalConfig.Instance.isFromGameLaunch){
				PlayingLoadingHelper.Instance.AnimationTestLoad();
			}
		}

		void Update(){
		}
	}
}
