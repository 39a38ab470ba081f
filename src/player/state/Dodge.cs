/*
 * Runs a dodge that cannot be interrupted; any blow that arrives during it only sets
 * isPlayerDodgeSuccess, and no damage is taken here.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// a dodge: blows that reach it miss.
    /// </summary>
    public class Dodge : BaseStand
    {
        public Dodge(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // Cleared on entry, so the flag tells only whether this dodge was reached by a blow.
            context.isPlayerDodgeSuccess = false;
            PlayAction(AnimParam.defence_dodge);
        }

        public override void Update()
        {
            if (IsActionEnd)
            {
                // The system is told the dodge is over before Ready is entered.
                system.OnDodgeFinished();
                ChangeState(PlayerState.Ready);
            }
        }

        public override void Hitted(string attackAction)
        {
            context.isPlayerDodgeSuccess = true;
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
