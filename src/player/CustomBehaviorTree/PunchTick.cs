/*
 * a behaviour tree leaf that stamps the attack time, sends one normal attack to the fighter's
 * controller and reports success; the attack is drawn with even odds from eight jab, hook,
 * uppercut and upper-kick actions.
 */
using UnityEngine;
using Jalrinor.Ai.BehaviorTree;
using Jalrinor.Ai.BehaviorTree.Tickers;

namespace player.CustomBehaviorTree
{
    /// <summary>
    /// a normal attack picked at random.
    /// </summary>
    public class PunchTick : Ticker
    {
        private static readonly string[] attacks =
        {
            AnimParam.attack_jab_left, AnimParam.attack_jab_right,
            AnimParam.attack_hook_left, AnimParam.attack_hook_right,
            AnimParam.attack_uppercut_left, AnimParam.attack_uppercut_right,
            AnimParam.attack_upperkick_left, AnimParam.attack_upperkick_right
        };

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            aiInput.UpdateAttackTime(1f);
            // Random.Range with int bounds leaves out the upper one, so the index runs from 0 to 7
            // and every entry can be drawn.
            aiInput.context.playerController.Input(InputSignal.Attack, attacks[Random.Range(0, attacks.Length)]);
            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }
}
