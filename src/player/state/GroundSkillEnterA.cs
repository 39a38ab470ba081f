using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the aggressor locks the ground skill (its action one of three, by suffix); once locked its quick-time event deals the hold damage.
    /// </summary>
    public class GroundSkillEnterA : AbsAnimationState
    {
        public GroundSkillEnterA(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction("attack_ground_skill" + suffix);
            ready = false;
            // The opponent is held before the system's enter hook runs.
            context.opponent.stateSystem.machine.ChangeState(PlayerState.GroundSkillB);
            system.OnGroundSkillEnterA();
        }

        public override void Update()
        {
            // ready fires the ready hook once, when the lock action first ends.
            if (!ready && IsActionEnd)
            {
                ready = true;
                system.OnGroundSkillReadyA();
            }
        }

        /// <summary>
        /// which of the three ground skills plays: "1", "2" or "3".
        /// </summary>
        public static string suffix = "1";

        private bool ready;

        /// <summary>
        /// the skill whose harm each hold of the ground skill deals.
        /// </summary>
        public static string GetHoldDamageID()
        {
            // The same skill serves all three suffixes.
            return R.Skill.holding_1;
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
