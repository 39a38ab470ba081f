/*
 * Runs the defended side of a clinch. EnterBeClinched stores both fighters, marks the clinch as
 * running and arms a random countdown. Update then starts a struggle QTE each time the countdown
 * fires, waits while a QTE is showing, and re-arms the countdown. The QTE's completion callback
 * clears running, and End stops everything early.
 */
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using yX.Devs;
using Game.GameLogic;
using Player;
using brinenor.ui;
using UI.DALMEDOR;
using UnityEngine;
using UI.PageGamePlayWidget;
using global::Game;
using Debug = yX.Devs.Logger;
using Util;
using playerstate;

public class ClinchLogic : SingletonScript<ClinchLogic> {
	DefenceClinchQTE clinchQte;

	private PlayerContext defender;
	private PlayerContext attacker;

	private TimeAcc acc = new TimeAcc(1f, false);
	private ITimeEvent schedule;
	public bool running;

	public void EnterBeClinched(PlayerContext defender, PlayerContext attacker){
		if(GameLoop.Instance.isGameOver){
			return;
		}
		this.defender = defender;
		this.attacker = attacker;
		running = true;
		clinchQte = PageManager.Instance.GetPage<PageGamePlay>().GetWidget<DefenceClinchQTE>();
		// Integer Random.Range excludes its upper bound, so this first delay value is 3, 4, 5 or
		// 6.
		acc.Reset(Random.Range(3, 7));
	}
	void Update(){
		if(!running || (clinchQte != null && clinchQte.isQte)){
			return;
		}
		if(acc.Update()){
			var challenge = SdConfig.Instance.shGlobal.GetClinchStruggleFactor(defender, attacker);
			clinchQte.StartQTE(0.7f, 0.3f, 1f, 1.5f, challenge, null, () => {
				running = false;
				attacker.stateSystem.OnEnterClinchFinishedNoDead();
			});

			acc.Reset(Random.Range(3, 6));
		}
	}
	public void End(){
		running = false;
		if(clinchQte != null){
			clinchQte.End();
		}
	}
}
