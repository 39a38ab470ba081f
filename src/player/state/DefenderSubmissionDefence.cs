/*
 * The defender's ground guard. UnDefence goes back to DefenderSubmissionReady, and a blow is taken
 * here through TakeDamage without leaving the state.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the defender guards on the ground: punches hurt less.
    /// </summary>
    public class DefenderSubmissionDefence : AbsAnimationState
    {
        public DefenderSubmissionDefence(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction("defence_ground_defence");
        }

        public override bool Input(InputSignal signal, object[] parms)
        {
            if (signal == InputSignal.UnDefence)
            {
                ChangeState(PlayerState.DefenderSubmissionReady);
                return true;
            }
            // A repeated Defence signal is reported as taken but changes nothing; every other
            // signal gives false.
            return signal == InputSignal.Defence;
        }

        public override void Hitted(string attackAction)
        {
            // Unlike DefenderSubmissionReady, a blow here does not switch to
            // DefenderSubmissionHitted.
            TakeDamage(attackAction);
        }
    }
}
