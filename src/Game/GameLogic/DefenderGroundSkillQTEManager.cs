/*
 * While running, fires the stored callback after every half second of scaled game time. It holds
 * off whenever the supplied predicate reports an active QTE. ScheduleQTE arms it and zeroes the
 * timer, and End stops it.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using brinenor.ui;
using UI.DALMEDOR;
using Player;
using System;
using yX.Devs;
using Debug = yX.Devs.Logger;
using UI.PageGamePlayWidget;
using global::Game;

namespace Game.GameLogic {
	public class DefenderGroundSkillQTEManager : SingletonScript<DefenderGroundSkillQTEManager> {
		const float gap = 0.5f;
		public delegate bool IsQTE();
		bool running;
		float elapsed = 0;
		Action onStartQte;
		IsQTE isQte;
		public void ScheduleQTE(Action onStartQte, IsQTE isQte){
			this.onStartQte = onStartQte;
			this.isQte = isQte;
			running = true;
			elapsed = 0;
		}
		void Update(){
			if(!running || isQte()){
				return;
			}
			elapsed += Time.deltaTime;
			if(elapsed >= gap){
				onStartQte();
				elapsed = 0;
			}
		}
		public void End(){
			running = false;
		}
	}
}
