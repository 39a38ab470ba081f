using UnityEngine;
using Player;
using Jalrinor.Ai.BehaviorTree.Nodes;
using Jalrinor.Ai.BehaviorTree.Tickers;
using player.CustomBehaviorTree;

namespace player
{
    /// <summary>
    /// the AI fighter: fights back on the ground, drops its guard when the opponent stops attacking,
    /// retreats when hit too often or cornered, attacks (skills first) when in reach and cooled down, else closes in or backs off.
    /// </summary>
    public class AIBoxerBehaviorTree : AbsUFCBehaviorTree
    {
        /// <summary>
        /// the attacks: skills and punches. The tutorial turns it off.
        /// </summary>
        [HideInInspector]
        public SelectorNode attackBranch;

        /// <summary>
        /// leaving the guard when the opponent no longer attacks. The tutorial turns it off.
        /// </summary>
        [HideInInspector]
        public ActionNode standDefenceNode;

        private AIBoxerInput aiBoxerInput;

        void Start()
        {
            aiBoxerInput = new AIBoxerInput(context);
            rootNode = NewBoxerAI();
        }

        private RootNode NewBoxerAI()
        {
            var submission = new SelectorNode(
                new ActionNode(new EvaluateAggressorSubmissionAttack(), new SignalAttackTick(InputSignal.AggressorClinchAttack)),
                new ActionNode(new EvaluateDefenderSubmissionAttack(), new SignalAttackTick(InputSignal.DefenderClinchAttack)),
                new ActionNode(new GroundDefenceAutoExitEvaluator(), new DefenceAutoExitTicker()));
            standDefenceNode = new ActionNode(new StandDefenceAutoExitEvaluator(), new DefenceAutoExitTicker());
            attackBranch = new SelectorNode(
                new ActionNode(new EvaluateSkill(context), new SkillTick(context)),
                new ActionNode(new EvaluateAttack(), new PunchTick()));
            return new RootNode(new SelectorNode(
                submission,
                standDefenceNode,
                AINodeHelper.RetreatNode(),
                attackBranch,
                AINodeHelper.OppressNode(),
                AINodeHelper.ShirkNode()));
        }

        public override void UpdateAI()
        {
            if (on)
            {
                UpdateTree(aiBoxerInput, null);
            }
        }
    }
}
