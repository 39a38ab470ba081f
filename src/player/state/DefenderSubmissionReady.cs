/*
 * The defender under the aggressor waits here in the ground idle. Attacks lead to
 * DefenderSubmissionAttack, guard signals lead to one of the two ground guards, and a blow leads
 * to DefenderSubmissionHitted with the attacking action.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the defender under the aggressor: punches back or guards.
    /// </summary>
    public class DefenderSubmissionReady : AbsAnimationState
    {
        public DefenderSubmissionReady(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction(AnimParam.defender_ground_idle);
        }

        public override bool Input(InputSignal signal, object[] parms)
        {
            switch (signal)
            {
                case InputSignal.DefenderClinchAttack:
                case InputSignal.Attack:
                    ChangeState(PlayerState.DefenderSubmissionAttack);
                    return true;
                // Defence gives the guard that lasts until UnDefence.
                case InputSignal.Defence:
                    ChangeState(PlayerState.DefenderSubmissionDefence);
                    return true;
                // DefenceAutoExit gives the guard that ends by itself.
                // DefenderSubmissionAutoExitDefence returns here once Elapsed reaches
                // DefenceAutoExit.Duration, 0.8.
                case InputSignal.DefenceAutoExit:
                    ChangeState(PlayerState.DefenderSubmissionAutoExitDefence);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The attacking action is passed on so the hit state can pick a left or right reaction.
        /// </summary>
        public override void Hitted(string attackAction)
        {
            ChangeState(PlayerState.DefenderSubmissionHitted, attackAction);
        }
    }
}
