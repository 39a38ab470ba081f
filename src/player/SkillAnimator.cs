/*
 * Poses a model outside the fight through the AnimatorController found among its children. Idle
 * stores and cross-fades a resting action, while DoActions and DoHittedAction cross-fade a
 * one-shot action and mark it in current. Update sends the model back to the stored idle once that
 * action's normalized time reaches 1. Awake must run before any other call, since every method
 * uses the controller it finds.
 */
using UnityEngine;
using brinenor.unity.extension;

namespace Player
{
    /// <summary>
    /// poses a menu model: an idle it goes back to, a skill shown on the skill page or after training, the hit a skill lands.
    /// </summary>
    public class SkillAnimator : BaseMonoBehaviour
    {
        private static readonly string[] attacks =
        {
            AnimParam.attack_jab_left, AnimParam.attack_jab_right,
            AnimParam.attack_hook_left, AnimParam.attack_hook_right,
            AnimParam.attack_uppercut_left, AnimParam.attack_uppercut_right,
            AnimParam.attack_upperkick_left, AnimParam.attack_upperkick_right
        };

        [HideInInspector]
        public AnimatorController animatorController;

        public SkillAnimateState current = SkillAnimateState.Idle;

        /// <summary>
        /// The action Update returns to; it starts as AnimatorController.ReadyState, and each Idle
        /// call replaces it.
        /// </summary>
        private string idle = AnimatorController.ReadyState;

        void Awake()
        {
            animatorController = GetComponentInChildren<AnimatorController>();
        }

        public void Idle(string action)
        {
            idle = action;
            current = SkillAnimateState.Idle;
            animatorController.CrossFade(action, 0.15f);
        }

        public void DoActions(string action)
        {
            Play(action, SkillAnimateState.PlaySkill);
        }

        public void DoHittedAction(string action)
        {
            Play(AnimParam.Attack2HittedName(action), SkillAnimateState.Hitted);
        }

        public void PlayRandomSkill()
        {
            // Random.Range with int bounds excludes the upper one, so any of the eight entries can
            // be picked.
            DoActions(attacks[Random.Range(0, attacks.Length)]);
        }

        private void Play(string action, SkillAnimateState state)
        {
            current = state;
            animatorController.CrossFade(action, 0.1f);
        }

        void Update()
        {
            // Only a non-idle state ends by itself, so a looping idle is not cross-faded again
            // every frame.
            if (current != SkillAnimateState.Idle && animatorController.NormalizedTime >= 1f)
            {
                Idle(idle);
            }
        }
    }
}
