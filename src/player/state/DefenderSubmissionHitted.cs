/*
 * The defender's ground hit reaction. Enter picks a left or right jab reaction from the attack
 * name and takes the damage at once. Update returns to DefenderSubmissionReady when the animation
 * ends.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the defender takes a punch on the ground.
    /// </summary>
    public class DefenderSubmissionHitted : AbsAnimationState
    {
        public DefenderSubmissionHitted(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            string attack = Arg(args, 0, string.Empty);
            // Any name containing "left" gives the left-jab reaction; every other name, the empty
            // default included, gives the right one.
            PlayAction(attack.Contains("left") ? AnimParam.defender_ground_hitted_left_jab : AnimParam.defender_ground_hitted_right_jab);
            TakeDamage(attack);
        }

        public override void Update()
        {
            if (IsActionEnd)
            {
                ChangeState(PlayerState.DefenderSubmissionReady);
            }
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
