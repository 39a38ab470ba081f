/*
 * Reacts to output events on behalf of the second player context, the one the AI drives. A clinch
 * attempt opens a defence quick-time event whose struggle force is computed from both contexts,
 * and its outcome is reported back to the AI's state system. A submission-ready event records the
 * opponent's body hit position for the submission and switches the camera to submission view.
 * Other events are ignored.
 */
using Player;
using AI;
using UnityEngine;
using jalriNor.Unity;
using UI;
using DALMEDOR = UI.DALMEDOR;
using Game;
using brinenor.ui;
using UI.PageGamePlayWidget;

namespace player
{
    public class AIOutputEventHandler : IEventHandler
    {
        global::Util.ITimeEvent timeEvent;

        public AIOutputEventHandler()
        {

        }

        public void Handle(OutputEvent evt)
        {
            PlayerContext context = GameContext.Instance.context2;
            switch (evt)
            {
                case OutputEvent.TryEnterClinchQTE:
                    PlayerContext userContext = GameContext.Instance.context1;
                    PlayerContext aiContext = GameContext.Instance.context2;
                    float force = SdConfig.Instance.shGlobal.GetClinchStruggleFactor(userContext, aiContext);
                    ThirdPersonCamera.Instance.SetTryClinchQte(context.cameraManager.enemyTryClinchQTE);
                    // The success callback reports a take-down with true and the failure callback
                    // reports a failed clinch with false. Both closures capture the AI context
                    // from this call, so they still act on it when the QTE finishes later.
                    PageManager.Instance.GetPage<DALMEDOR.PageGamePlay>().GetWidget<DefenceClinchQTE>().StartQTE(0.7f, 0.3f, 1f, 1.5f, force,
                         delegate
                         {                             
                             context.stateSystem.OnClinchTakeDown(true);
                         },
                         delegate
                         {
                             context.stateSystem.OnClinchFaild(false);
                         });
                    break;
                case OutputEvent.AggressorSubmissionReady:
                    GameContext.Instance.submissionTargetBodyHitPosition = context.opponent.bodyHitPosition;
                    ThirdPersonCamera.Instance.SetSubmission();                 
                    break;
                default:
                    break;
            }
        }
    }
}
