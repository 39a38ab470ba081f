/*
 * turns a landed blow into damage in a match, and answers clinch and ground-skill steps by driving
 * the gameplay page's widgets and effects. OnSufferDamage scales the attacker's harm for the
 * action by double harm and by the guard, and subtracts at least one point. It then feeds the
 * attacker's ground-skill energy, shows the damage number and calls CheckIsDead, which hands a
 * knock-out to the game judge.
 */
using UnityEngine;
using Player;
using Game;
using brinenor.ui;
using UI.DALMEDOR;
using UI.PageGamePlayWidget;

namespace player
{
    /// <summary>
    /// the fight of a match: blows hurt by the attacker's skill harm (less through a guard), knock-outs end the round.
    /// </summary>
    public class MatchFightCallback : IFightCallback
    {
        /// <summary>
        /// the share of a blow's damage that goes through a guard.
        /// </summary>
        public const float GuardFactor = 0.2f;

        /// <summary>
        /// looked up on every use, so it follows whichever gameplay page the page manager holds at
        /// the time.
        /// </summary>
        private PageGamePlay Page
        {
            get { return PageManager.Instance.GetPage<PageGamePlay>(); }
        }

        public int OnSufferDamage(PlayerContext context, string attackAction)
        {
            PlayerContext attacker = context.opponent;
            var upgrade = attacker.playerSkills.GetUpgradeBean(attackAction);
            if (upgrade == null || context.playerHealth.CurrentHealth <= 0)
            {
                // with no upgrade for this action, or with the fighter already at zero health, the
                // blow does no damage and adds no energy, effect or knock-out check.
                return 0;
            }
            float harm = upgrade.harm * (attacker.isDoubleHarm ? 2 : 1);
            int damage;
            if (context.stateSystem.IsDefence)
            {
                // for example, harm 12 doubled gives 24, and guarded 24 × 0.2 = 4.8 rounds to 5;
                // harm 2 guarded gives 0.4, which rounds to 0 and is lifted to the minimum of 1.
                damage = Mathf.Max(1, Mathf.RoundToInt(harm * GuardFactor));
                context.RecordDefenceHit(damage);
            }
            else
            {
                damage = Mathf.Max(1, Mathf.RoundToInt(harm));
            }
            context.playerHealth.CurrentHealth -= damage;
            // energy grows by a hundredth of the damage, so a 25-point blow adds 0.25.
            Page.GetWidget<GroundSkillEnergy>().AddEnergy(attacker, damage / 100f);
            PageManager.Instance.GetPage<PageEffect>().gamePlay.Damage(damage, context.bodyHitPosition.transform, context.isPlayer, attacker.isDoubleHarm);
            CheckIsDead(context, attackAction);
            return damage;
        }

        public void CheckIsDead(PlayerContext context, string attackAction)
        {
            // nothing is recorded while health is above zero, or once the game loop marks the game
            // over.
            if (context.playerHealth.CurrentHealth > 0 || GameLoop.Instance.isGameOver)
            {
                return;
            }
            GameContext.Instance.isKoPunch = true;
            GameJudge.Instance.RecordLastAttack(context.opponent, attackAction);
            GameJudge.Instance.CheckIsDead(context, attackAction);
        }

        public void OnInputClinch()
        {
            Page.HideSkill2Defence();
        }

        public void OnEnterClinchTakeDown(PlayerContext context, bool isPerfect)
        {
            // the clinch effects show only when the player's own fighter makes the take-down.
            if (!context.isPlayer)
            {
                return;
            }
            if (isPerfect)
            {
                PageManager.Instance.GetPage<PageEffect>().gamePlay.ClinchPerfect();
            }
            else
            {
                PageManager.Instance.GetPage<PageEffect>().gamePlay.ClinchGood();
            }
        }

        public void OnClinchTakeDownLanded(PlayerContext context, bool isPerfect)
        {
            if (GameContext.Instance.clinchSignal == InputSignal.Clinch2)
            {
                // only a Clinch2 take-down opens the submission energy; a perfect landing starts
                // it at 50 and any other landing at 0.
                Page.GetWidget<GroundSkillEnergy>().ShowSubmissionEnergy(context, isPerfect ? 50 : 0);
            }
        }

        public void OnClinchFailed(PlayerContext context)
        {
            if (context.isPlayer)
            {
                PageManager.Instance.GetPage<PageEffect>().gamePlay.ClinchMiss();
            }
            Page.ShowSkill2Defence();
        }

        public void OnEnterClinchFinished(PlayerContext context)
        {
            Page.HideClinchUI();
        }

        public void OnClinchFinished(PlayerContext context)
        {
            if (context.isPlayer || context.opponent.isPlayer)
            {
                Page.ShowSkill2Defence();
            }
        }

        public void OnAggressorClinchReady(PlayerContext context)
        {
        }

        public void OnDefenderClinchReady(PlayerContext context)
        {
        }

        public void OnDodgeFinished()
        {
        }

        public void OnGroundSkillEnterA(PlayerContext context)
        {
            Page.GetWidget<GroundSkillEnergy>().OnPageShow();
        }

        public void OnGroundSkillReadyA(PlayerContext context)
        {
            if (context.isPlayer)
            {
                Page.GetWidget<GroundSkillAggresorQTE1>().StartQte(context);
            }
            else
            {
                Page.GetWidget<GroundSkillDefenderQTE1>().StartQTE();
            }
        }
    }
}
