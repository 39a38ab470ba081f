/*
 * the aggressor reacts to a ground punch: it picks the left or right hit reaction from the
 * attack's name, takes the damage, and returns to submission ready when the action ends.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the aggressor takes a punch from below.
    /// </summary>
    public class AggressorSubmissionHitted : AbsAnimationState
    {
        public AggressorSubmissionHitted(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            string attack = Arg(args, 0, string.Empty);
            // any action name containing "left" plays the left reaction; every other name,
            // including a missing argument, plays the right one.
            PlayAction(attack.Contains("left") ? AnimParam.attack_hitted_ground_left_jab : AnimParam.attack_hitted_ground_right_jab);
            TakeDamage(attack);
        }

        public override void Update()
        {
            if (IsActionEnd)
            {
                ChangeState(PlayerState.AggressorSubmissionReady);
            }
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
