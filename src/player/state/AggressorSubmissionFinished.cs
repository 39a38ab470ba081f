/*
 * plays the stand-up action, which subclasses can replace through the protected constructor. When
 * it ends, the state tells the fight callback the clinch is over and sends the fighter back to
 * ready.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the aggressor lets go and stands up; after a knock-out it stays the winner.
    /// </summary>
    public class AggressorSubmissionFinished : AbsAnimationState
    {
        private readonly string upAction;

        public AggressorSubmissionFinished(PlayerStateSystem system) : this(system, AnimParam.attack_ground_up_move)
        {
        }

        protected AggressorSubmissionFinished(PlayerStateSystem system, string upAction) : base(system)
        {
            this.upAction = upAction;
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction(upAction);
        }

        public override void Update()
        {
            // while the game loop reports the game over, the state stays put and does not return
            // to ready.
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
