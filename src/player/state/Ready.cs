/*
 * The idle fighting state, which dispatches input. Enter cross-fades to the ready pose, and Input
 * maps each signal to its next state, passing on the parameter that state needs. Clinch signals go
 * to the system, which decides whether a clinch begins. Any signal not listed is refused with
 * false, which Attacking and Move also return when they forward input here.
 */
using UnityEngine;
using playerstate;
using player;
using Game;
using Database;

namespace Player.state
{
    /// <summary>
    /// the fighting idle: every action starts from here.
    /// </summary>
    public class Ready : BaseStand
    {
        public Ready(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            context.animatorController.CrossFadeReady(0.15f);
        }

        public override bool Input(InputSignal signal, object[] parms)
        {
            switch (signal)
            {
                case InputSignal.Attack:
                    // A missing parameter becomes a left jab, the same default as Attacking.Enter.
                    ChangeState(PlayerState.Attacking, Arg(parms, 0, AnimParam.attack_jab_left));
                    return true;
                case InputSignal.RagePunch1:
                case InputSignal.RagePunch2:
                case InputSignal.RagePunch3:
                case InputSignal.RagePunch4:
                case InputSignal.RagePunch5:
                case InputSignal.RagePunch6:
                    // The signal's string id becomes the skill name that RagePunch plays.
                    ChangeState(PlayerState.RagePunch, signal.Convert2StringID());
                    return true;
                case InputSignal.Clinch1:
                case InputSignal.Clinch2:
                    // True is returned whether or not the clinch starts.
                    system.OnTryEnterClinch(signal);
                    return true;
                case InputSignal.Move:
                    ChangeState(PlayerState.Move, Arg(parms, 0, PlayerDirection.FORWARD));
                    return true;
                case InputSignal.Leap:
                    ChangeState(PlayerState.Leap, Arg(parms, 0, PlayerDirection.BACK));
                    return true;
                case InputSignal.Dodge:
                    ChangeState(PlayerState.Dodge);
                    return true;
                case InputSignal.Defence:
                    ChangeState(PlayerState.Defence);
                    return true;
                case InputSignal.DefenceAutoExit:
                    ChangeState(PlayerState.DefenceAutoExit);
                    return true;
                default:
                    return false;
            }
        }
    }
}
