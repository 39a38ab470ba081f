using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the defender gets up from the ground.
    /// </summary>
    public class DefenderSubmissionFinished : ZALDERELAnimationState
    {
        public DefenderSubmissionFinished(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction(AnimParam.defence_ground_up_move);
        }

        public override void Update()
        {
            if (!IsActionEnd || GameLoop.Instance.isGameOver)
            {
                return;
            }
            if (system.customFightCallbackImpl != null)
            {
                system.customFightCallbackImpl.OnClinchFinished(context);
            }
            system.GoReadyAnimState(true);
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
