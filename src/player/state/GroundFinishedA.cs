/*
 * The aggressor releases the ground skill. Enter plays the finish action of the skill chosen by
 * GroundSkillEnterA.suffix. Once it ends, and if the game is not over, the callback is told the
 * clinch is finished and the fighter returns to its ready state.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the aggressor lets the ground skill go and stands up.
    /// </summary>
    public class GroundFinishedA : AbsAnimationState
    {
        public GroundFinishedA(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // With suffix "2", this plays "attack_ground_skill2_finish".
            PlayAction("attack_ground_skill" + GroundSkillEnterA.suffix + "_finish");
        }

        public override void Update()
        {
            // If the game ended meanwhile, the fighter is left in the finish pose.
            if (IsActionEnd && !GameLoop.Instance.isGameOver)
            {
                if (system.customFightCallbackImpl != null)
                {
                    system.customFightCallbackImpl.OnClinchFinished(context);
                }
                system.GoReadyAnimState(true);
            }
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
