/*
 * Runs a punch or kick. Enter records the attack and both fighters' positions, clears the hit flag
 * and plays the action. Update checks for a hit each frame through UpdateHit and returns to Ready
 * when the action ends. Once the animation passes HitTime, the state may be left early, and input
 * arriving then is handed to Ready.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// a normal attack: a punch or kick that lands at its hit time when the fist reaches the opponent.
    /// </summary>
    public class Attacking : BaseStand
    {
        public Attacking(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // With no argument, the attack is a left jab.
            string attack = Arg(args, 0, AnimParam.attack_jab_left);
            context.lastAttackAction = attack;
            context.LastAttackPlayerState = PlayerState.Attacking;
            context.CacheLastActionPosition();
            context.opponent.CacheLastActionPosition();
            context.playerColliders.isHitTarget = false;
            PlayAction(attack);
        }

        public override void Update()
        {
            UpdateHit(context.lastAttackAction, false);
            if (IsActionEnd)
            {
                ChangeState(PlayerState.Ready);
            }
        }

        public override bool CanChangeState()
        {
            return context.animatorController.NormalizedTime >= HitTime;
        }

        public override bool Input(InputSignal signal, object[] parms)
        {
            if (!CanChangeState())
            {
                return false;
            }
            ChangeState(PlayerState.Ready);
            // The signal is passed on to the new current state, so one call both leaves the attack
            // and starts the next action. Before HitTime, input is refused with false.
            return machine.CurrentState.Input(signal, parms);
        }
    }
}
