/*
 * Runs the guard. Enter resets the guard and plays the defence pose. UnDefence returns to Ready, a
 * repeated Defence signal is accepted but changes nothing, and any other signal is refused. A blow
 * plays the guarded-hit action and applies damage. If the guard then counts as broken, the state
 * moves to Hitted with the same attack.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the guard: blows hurt less until it is let go or broken.
    /// </summary>
    public class Defence : BaseStand
    {
        public Defence(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            context.ResetDefence();
            PlayAction("defence");
        }

        public override bool Input(InputSignal signal, object[] parms)
        {
            if (signal == InputSignal.UnDefence)
            {
                ChangeState(PlayerState.Ready);
                return true;
            }
            return signal == InputSignal.Defence;
        }

        public override void Hitted(string attackAction)
        {
            PlayAction("defence_hitted");
            TakeDamage(attackAction);
            if (context.IsBreakDefence())
            {
                ChangeState(PlayerState.Hitted, attackAction);
            }
        }
    }
}
