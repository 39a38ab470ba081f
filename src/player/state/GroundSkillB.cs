/*
 * The defender is held in the ground skill, playing the hold action that matches
 * GroundSkillEnterA.suffix. It has no update logic of its own, so it waits for another state to
 * move it on.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the defender held in the ground skill.
    /// </summary>
    public class GroundSkillB : AbsAnimationState
    {
        public GroundSkillB(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction("defence_ground_skill" + GroundSkillEnterA.suffix);
        }

        /// <summary>
        /// Nothing runs per frame here, and CanChangeState returns false, so ending the hold rests
        /// on code outside this state.
        /// </summary>
        public override void Update()
        {

        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
