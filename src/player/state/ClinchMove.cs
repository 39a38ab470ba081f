/*
 * Grab phase of the clinch for the attacker. Enter starts the hold animation, keeps the clinch
 * distance, clears the opponent's queue and forces the opponent into BeClinchedMove. When the hold
 * animation ends, Update asks for the clinch quick-time event, and that event decides the
 * take-down.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the clinch skill closes in and grabs; at the end of the grab the quick-time event decides the take-down.
    /// </summary>
    public class ClinchMove : AbsAnimationState
    {
        public ClinchMove(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction(AnimParam.attack_clinch_hold_move);
            context.movement.KeepClinchDistance();
            context.opponent.playerController.ClearAllQueue();
            context.opponent.stateSystem.machine.ChangeState(PlayerState.BeClinchedMove);
        }

        public override void Update()
        {
            if (!asked && IsActionEnd)
            {
                // asked limits the request to one per entry, however many frames IsActionEnd
                // holds, and Exit clears it so the next clinch asks again.
                asked = true;
                context.RaiseOutputEvent(AI.OutputEvent.TryEnterClinchQTE);
            }
        }

        private bool asked;

        public override void Exit()
        {
            asked = false;
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
