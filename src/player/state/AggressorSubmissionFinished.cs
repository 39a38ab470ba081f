using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the aggressor lets go and stands up; after a knock-out it stays the winner.
    /// </summary>
    public class AggressorSubmissionFinished : ZALDERELAnimationState
    {
        public AggressorSubmissionFinished(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction(AnimParam.attack_ground_up_move);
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
