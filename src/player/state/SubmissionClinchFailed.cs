using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the clinch failed: the aggressor pushes off and the defender is pushed back (the action comes as the argument).
    /// </summary>
    public class SubmissionClinchFailed : AbsAnimationState
    {
        public SubmissionClinchFailed(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // The caller names the push action; without one the aggressor's push plays, so the
            // defender must be given its own.
            PlayAction(Arg(args, 0, AnimParam.attack_clinch_push_move));
        }

        public override void Update()
        {
            // Either side returns to Ready once its action ends.
            if (IsActionEnd)
            {
                ChangeState(PlayerState.Ready);
            }
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
