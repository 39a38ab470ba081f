/*
 * The fighter on top in the ground phase waits here with the ground idle playing. Either attack
 * signal leads to AggressorSubmissionAttack, and the ground-skill signal leads to GroundSkillA. A
 * blow leads to AggressorSubmissionHitted, which receives the attacking action.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the aggressor on top: punches, or the ground skill when its energy is full.
    /// </summary>
    public class AggressorSubmissionReady : AbsAnimationState
    {
        public AggressorSubmissionReady(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction(AnimParam.aggressor_ground_idle);
        }

        public override bool Input(InputSignal signal, object[] parms)
        {
            switch (signal)
            {
                // The clinch attack and the plain attack fall through to one case, so the clinch
                // input and the ordinary attack input both give the same ground punch.
                case InputSignal.AggressorClinchAttack:
                case InputSignal.Attack:
                    ChangeState(PlayerState.AggressorSubmissionAttack);
                    return true;
                case InputSignal.GroundSkill:
                    ChangeState(PlayerState.GroundSkillA);
                    return true;
                default:
                    // Any other signal gives false and leaves the state as it is.
                    return false;
            }
        }

        public override void Hitted(string attackAction)
        {
            ChangeState(PlayerState.AggressorSubmissionHitted, attackAction);
        }
    }
}
