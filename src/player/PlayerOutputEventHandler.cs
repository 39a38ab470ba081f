/*
 * Turns player output events into UI and camera changes. TryEnterClinchQTE starts the TryClinchQTE
 * widget on the gameplay page and switches the camera to the clinch-attempt setup.
 * AggressorSubmissionReady copies the opponent's body hit position into GameContext.
 */
using AI;
using Game;
using brinenor.ui;
using UI.PageGamePlayWidget;
using UI.DALMEDOR;
using UnityEngine;
using Util;
using jalriNor.Unity;

namespace player {
	public class PlayerOutputEventHandler : IEventHandler 
	{
		private ITimeEvent timeEvent;

		public PlayerOutputEventHandler()
		{

		}

		public void Handle(OutputEvent evt) {
			// Reads context1 from GameContext for every event, since Handle is not told which
			// player raised it.
			Player.PlayerContext context = GameContext.Instance.context1;
			switch (evt)
			{
				case OutputEvent.TryEnterClinchQTE:
					PageManager.Instance.GetPage<PageGamePlay>().GetWidget<TryClinchQTE>().StartQTE();
					ThirdPersonCamera.Instance.SetTryClinchQte(context.cameraManager.playerTryClinchQTE);
					break;
				case OutputEvent.AggressorSubmissionReady:
					GameContext.Instance.submissionTargetBodyHitPosition = context.opponent.bodyHitPosition;
					break; 
				// Any other event is ignored.
				default:
					break;
			}
		}
	}
}
