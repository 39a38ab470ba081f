/*
 * Condition and action leaves for the AI boxer's behavior tree. Each Evaluater subclass answers
 * whether a branch may run, and each Ticker subclass performs it by feeding an InputSignal to the
 * context's playerController, normally returning Success. They expect the tree input to be an
 * AIBoxerInput and read from its PlayerContext, the per-boxer counters in context.strategy, and
 * the PlayerDistance singleton. Attack and skill tickers call UpdateAttackTime, and the attack
 * evaluators test IsAttackCoolDownOK, on the same input object. Every Transition is empty.
 */
using System;
using Player;
using Jalrinor.Ai.BehaviorTree.Evaluaters;
using Jalrinor.Ai.BehaviorTree.Nodes;
using Jalrinor.Ai.BehaviorTree.Tickers;
using Jalrinor;
using jalriNor.Unity;
using sd;
using Logger = yX.Devs.Logger;
using player.CustomBehaviorTree;
using Jalrinor.Ai.BehaviorTree;


namespace player.CustomBehaviorTree
{
    internal class ShirkEvaluate : Evaluater
    {
        #region ShirkEvaluate

        public ShirkEvaluate()
        {
        }

        public override bool Evaluate(IInput input)
        {
            // The as-cast gives null for any other input type, and the next member access then
            // throws; the tree must pass an AIBoxerInput.
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext context = aiInput.context;

            // Net result: true only when the boxer can move, is not in a submission and
            // PlayerDistance reports the gap as too close; every other case ends in false.
            if (!context.CanMove)
            {
                return false;
            }

            if (aiInput.context.IsSubmission)
            {
                return false;
            }

            if (PlayerDistance.Instance.IsDistanceTooClose())
            {
                return true;
            }

            if (context.CurrentStateKey == playerstate.PlayerState.Ready && context.LastStateKey != playerstate.PlayerState.Attacking && context.LastStateKey != playerstate.PlayerState.ClinchMove)
            {
                if (PlayerDistance.Instance.IsDistanceTooClose())
                {
                    return true;
                }
            }

            if (PlayerDistance.Instance.IsDistanceTooClose() && UnityEngine.Random.RandomRange(0, 3) == 0)
            {
                return true;
            }

            return false;
        }
        #endregion
    }

    public class EvaluatorWalkBack : Evaluater
    {
        public EvaluatorWalkBack()
        {
            
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerMovement playerMovement = aiInput.context.movement;

            // Walking back is allowed only while the boxer has not reached the movement edge and
            // is not in a submission.
            return !playerMovement.IsReachEdge() && !aiInput.context.IsSubmission;
        }
    }

    internal class OppressEvaluate : Evaluater
    {
        public OppressEvaluate()
        {
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = (AIBoxerInput)input;
            PlayerContext context = aiInput.context;

            // A retreat direction already stored in the strategy state blocks pressing forward. So
            // does any hit taken, since hittedNum must be 0. The branch also needs the gap to be
            // too far and the opponent not in Leap.
            if (!context.CanMove || context.strategy.lastRetreatDir != PlayerDirection.NONE)
            {
                return false;
            }

            return context.strategy.hittedNum == 0 && PlayerDistance.Instance.IsDistanceTooFar() && !context.IsSubmission && context.opponent.CurrentStateKey != playerstate.PlayerState.Leap;
        }
    }

    public class OppressTick : Ticker
    {
        public OppressTick()
        {
            
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext context = aiInput.context;
            Config.AnimConfig.MoveBean jumpFront = SdConfig.Instance.shMove.JumpFront;

            // The far-distance check is given the forward jump distance, negated. If it still
            // reports far, the boxer leaps forward; otherwise it walks forward with a Move signal.
            // Success is returned either way.
            if (PlayerDistance.Instance.IsDistanceFarAddAcc(-jumpFront.dis))
            {
                context.playerController.Input(InputSignal.Leap, PlayerDirection.FORWARD);
            }
            else
            {
                aiInput.context.playerController.Input(InputSignal.Move, PlayerDirection.FORWARD);
            }

            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }

    public class RetreatEvaluator : Evaluater
    {
        public RetreatEvaluator()
        {
            
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext player = aiInput.context;
            PlayerMovement playerMovement = aiInput.context.movement;

            // A pending attack, or two retreat jumps already made, rules the retreat out.
            if (player.strategy.attackNum > 0 || player.strategy.retreatJumpNum >= 2)
            {
                return false;
            }

            // && binds tighter than ||, so this reads as (edge reached and IsCloserOneToCenter
            // false and not in submission) or (too close and hittedNum above 1). The second branch
            // passes even during a submission.
            return playerMovement.IsReachEdge() && !playerMovement.IsCloserOneToCenter() && !player.IsSubmission || (PlayerDistance.Instance.IsDistanceTooClose() && player.strategy.hittedNum > 1);
        }
    }

    public class RetreatJumpLeftEvaluator : Evaluater
    {
        public RetreatJumpLeftEvaluator()
        {
            
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext player = aiInput.context;
            PlayerMovement playerMovement = aiInput.context.movement;

            if (player.strategy.attackNum > 0 || player.strategy.retreatJumpNum >= 2)
            {
                return false;
            }

            // Identical test to RetreatEvaluator, including the gate on attackNum and
            // retreatJumpNum.
            return playerMovement.IsReachEdge() && !playerMovement.IsCloserOneToCenter() && !player.IsSubmission || (PlayerDistance.Instance.IsDistanceTooClose() && player.strategy.hittedNum > 1);
        }
    }

    public class JumpBackEvaluator : Evaluater
    {
        public JumpBackEvaluator()
        {
            
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext player = aiInput.context;
            PlayerMovement playerMovement = aiInput.context.movement;

            // After five or more hits the attackNum and retreatJumpNum gate is skipped, so a
            // heavily hit boxer may jump back even with an attack pending or after two retreat
            // jumps.
            if (player.strategy.hittedNum < 5)
            {
                if (player.strategy.attackNum > 0 || player.strategy.retreatJumpNum >= 2)
                {
                    return false;
                }
            }

            if (!player.CanMove)
            {
                return false;
            }

            // Jumping back needs the gap too close, the edge not reached, more than one hit taken
            // and no submission; with hittedNum of 0 or 1 it never passes.
            return PlayerDistance.Instance.IsDistanceTooClose() 
                && !playerMovement.IsReachEdge() 
                && player.strategy.hittedNum > 1 
                && !player.IsSubmission;
        }


    }

    public class JumpTick : Ticker
    {
        private PlayerDirection playerDirection;

        public JumpTick(PlayerDirection playerDirection)
        {
            
            this.playerDirection = playerDirection;
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            // Leaps in the direction fixed at construction; the input plays no part in choosing
            // it.
            aiInput.context.playerController.Input(InputSignal.Leap, playerDirection);
            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }

    public class EvaluateDefenderSubmissionAttack : Evaluater
    {
        public EvaluateDefenderSubmissionAttack()
        {
            
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = (AIBoxerInput)input;
            // Passes when the clinched defender is allowed to strike back and IsAttackCoolDownOK
            // holds.
            return aiInput.context.IsBeclinchedCanAttack && aiInput.IsAttackCoolDownOK();
        }
    }

    public class DefenceAutoExitTicker : Ticker
    {
        public DefenceAutoExitTicker()
        {
            
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;

            aiInput.context.playerController.Input(InputSignal.DefenceAutoExit);
            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }

    public class EvaluateAttack : Evaluater
    {
        public EvaluateAttack()
        {
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = (AIBoxerInput)input;
            // An ordinary attack needs no submission, IsAttackCoolDownOK and a gap that is not too
            // far; unlike ShirkEvaluate it does not check CanMove.
            return !aiInput.context.IsSubmission && aiInput.IsAttackCoolDownOK() && !PlayerDistance.Instance.IsDistanceTooFar();
        }
    }


    public class EvaluateAggressorSubmissionAttack : Evaluater
    {
        public EvaluateAggressorSubmissionAttack()
        {
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = (AIBoxerInput)input;
            // Aggressor counterpart of EvaluateDefenderSubmissionAttack, gated on
            // IsClinchCanAttack instead.
            return aiInput.context.IsClinchCanAttack && aiInput.IsAttackCoolDownOK();
        }
    }

    public class EvaluateCanReleaseSkilll : Evaluater
    {
        private PlayerContext context;

        public EvaluateCanReleaseSkilll(PlayerContext context)
        {
            
            this.context = context;
        }

        /// <summary>
        /// Ignores the tree input and asks the context given to the constructor, so each instance
        /// is tied to one boxer.
        /// </summary>
        public override bool Evaluate(IInput input)
        {
            return context.playerSkills.HasAwailable();
        }

    }

    public class EvaluateSkill : Evaluater
    {
        private PlayerContext context;

        public EvaluateSkill(PlayerContext context)
        {
            
            this.context = context;
        }

        PlayerSkills playerSKills
        {
            get { return context.playerSkills; }
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;

            PlayerContext player = aiInput.context;

            // CanReleaseSkill is read from the input's context, but skill availability comes from
            // the context passed to the constructor.
            if (!player.CanReleaseSkill)
            {
                return false;
            }

            // The roll makes use_skill a probability. Random.Range(0, 1f) is inclusive at both
            // ends, so 0.3 lets about three rolls in ten pass, 1 always passes, and 0 passes only
            // on an exact zero roll.
            return !PlayerDistance.Instance.IsDistanceTooFar()
                   && !player.IsSubmission && aiInput.IsAttackCoolDownOK()
                   && UnityEngine.Random.Range(0, 1f) <= Config.Sheet.ShGlobal.G.use_skill
                   && this.playerSKills.HasAwailable();
        }

    }

    public class RetreatLeftOrRightTick : Ticker
    {
        public RetreatLeftOrRightTick()
        {
            
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext player = aiInput.context;

            PlayerDirection dir;
            // The first retreat picks a side from the world positions of the two direction
            // markers. If the left marker is farther from the world origin, the leap goes right;
            // otherwise, ties included, it goes left. Once a direction is stored in
            // lastRetreatDir, it is reused.
            if (player.strategy.lastRetreatDir == PlayerDirection.NONE)
            {
                if (player.playerDecor.dirLeft.position.magnitude > player.playerDecor.dirRight.position.magnitude)
                {
                    dir = PlayerDirection.RIGHT;
                }
                else
                {
                    dir = PlayerDirection.LEFT;
                }
            }
            else
            {
                dir = player.strategy.lastRetreatDir;
            }

            player.playerController.Input(InputSignal.Leap, dir);

            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }

    public class SignalAttackTick : Ticker
    {
        private InputSignal signal;

        public SignalAttackTick(InputSignal signal)
        {
            
            this.signal = signal;
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            
            // Clinch attacks pass 0.7 to UpdateAttackTime and every other signal passes 1, before
            // the signal itself is sent.
            if (signal == InputSignal.AggressorClinchAttack || signal == InputSignal.DefenderClinchAttack)
            {
                aiInput.UpdateAttackTime(0.7f);
            }
            else
            {
                aiInput.UpdateAttackTime(1f);
            }
     
            aiInput.context.playerController.Input(signal);

            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }

    public class SkillTick : Ticker
    {
        private PlayerContext context;

        /// <summary>
        /// Scratch buffer of two slots, reused on every pick; only the first releasableCount
        /// entries written in the current call are read.
        /// </summary>
        PlayerSkills.SkillSlot[] releasable = new PlayerSkills.SkillSlot[2];

        public SkillTick(PlayerContext context)
        {
            
            this.context = context;
        }

        private PlayerSkills skills
        {
            get { return context.playerSkills; }
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            // Failing here records no attack time; past this point UpdateAttackTime has already
            // run, even if the chosen slot then fails.
            if (!this.skills.HasAwailable())
            {
                return NodeStatus.Failure;
            }

            AIBoxerInput aiInput = input as AIBoxerInput;
            aiInput.UpdateAttackTime(1f);

            // RandomPickOne returns a slot's idx, which is used here as an index into
            // skills.slots, so each slot's idx must match its position in that array.
            var randomIdx = RandomPickOne();
            var targetSkillSlot = skills.slots[randomIdx];

            if (targetSkillSlot.bean == null)
            {
                return NodeStatus.Failure;
            }
            // A clinch-type skill is refused until the tutorial is marked finished.
            if (targetSkillSlot.bean.skill_type == (int)SkillType.Clinch && !Database.BFTutorial.IsFinished)
            {
                return NodeStatus.Failure;
            }

            skills.ReleaseSkill((targetSkillSlot.idx));

            return NodeStatus.Success;
        }

        /// <summary>
        /// pick a skill
        /// </summary>
        /// <returns></returns>
        private int RandomPickOne()
        {
            // Weighted pick. Example with releasable weights 3 and 5: totalWeights is 8, and
            // Random.Range(0, 8) gives 0 to 7 because the int maximum is exclusive. For rolls 0 to
            // 3 the first subtraction reaches 0 or below and the first slot wins; for 4 to 7 it
            // stays positive and the second subtraction picks the second slot.
            int releasableCount = 0;
            int totalWeights = 0;
            if (skills.slots.Length > 2)
            {
                UnityEngine.Debug.LogError("slot length: " + skills.slots.Length);
            }
            for (int i = 0; i < skills.slots.Length; i++)
            {
                // An exception while reading a slot is logged with its index, and the loop moves
                // on to the next slot.
                try
                {
                    if (skills.slots[i].IsReleasable)
                    {
                        releasable[releasableCount++] = skills.slots[i];
                        totalWeights += skills.slots[i].weight;
                    }
                }
                catch (Exception e)
                {
                    Logger.E("error slot " + i);
                }
            }

            int random = UnityEngine.Random.Range(0, totalWeights);

            for (int i = 0; i < releasableCount; i++)
            {
                random -= releasable[i].weight;
                if (random <= 0)
                {
                    return releasable[i].idx;
                }
            }

            // Reached when no releasable slot was found: totalWeights is 0, the roll is 0, and the
            // loop has nothing to subtract.
            return -1;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }

    public class StandDefenceAutoExitEvaluator : Evaluater
    {
        public StandDefenceAutoExitEvaluator()
        {
            
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext player = aiInput.context;
            PlayerContext opponent = player.opponent;
            // Auto-exit from standing defence is allowed once the opponent is neither in Defence
            // nor in Ready, and this boxer is not in a submission.
            return !player.IsSubmission && opponent.CurrentStateKey != playerstate.PlayerState.Defence && opponent.CurrentStateKey != playerstate.PlayerState.Ready;
        }
    }

    public class GroundDefenceAutoExitEvaluator : Evaluater
    {
        public GroundDefenceAutoExitEvaluator()
        {
            
        }

        public override bool Evaluate(IInput input)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            PlayerContext player = aiInput.context;
            // The ground variant covers the opposite case: it passes only inside a submission, and
            // not while this boxer is already in Defence or in DefenderSubmissionHitted.
            return player.IsSubmission && player.CurrentStateKey != playerstate.PlayerState.Defence && player.CurrentStateKey != playerstate.PlayerState.DefenderSubmissionHitted;
        }
    }
}
