/*
 * Boot step. After a 0.1 second wait it sets the launch flag that AnimationTest checks, then
 * switches to the Main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NGUIHelper.Scripts;
using UI;
using Manager;
using Debug = yX.Devs.Logger;
using brinenor.scene;

namespace Game{
	public class GameLaunch : SingletonComponent<GameLaunch> {

		IEnumerator Start(){
			yield return new WaitForSeconds(0.1f);
			GlobalConfig.Instance.isFromGameLaunch = true;
			OnUpdateComplete();
		}

		void OnUpdateComplete(){
			SceneSwitcher.Instance.EnterScene("Main");
		}
	}
}
