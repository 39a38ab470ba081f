/*
 * Tracks one fighter's health and MP. The totals are read from the context's playerBean and
 * floored at 1, so the percentages never divide by zero. Every change goes through Changed to
 * onChanged, and AddMP also reports the raw gain to onAddMP. A trailing recovery value, stepped
 * down by Update each frame toward current health, drives a delayed bar. InstantDead sets health
 * to zero and asks the state system's fight callback to check for death.
 */
using System;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// HP from the fighter's health, MP from its stamina; each change is told to the status bar, and MP gained also charges the skills.
    /// </summary>
    public class PlayerHealth : IHealth
    {
        /// <summary>
        /// how fast the delayed line follows the HP down: a share of the full bar a second.
        /// </summary>
        private const float RecoverySpeed = 0.3f;

        private PlayerContext context;
        private Action<PlayerHealth> onChanged;
        private Action<int> onAddMP;

        private int health;
        private int mp;
        private float recoveryHealth;

        public PlayerHealth(PlayerContext context, Action<PlayerHealth> onChanged, Action<int> onAddMP)
        {
            this.context = context;
            this.onChanged = onChanged;
            this.onAddMP = onAddMP;
            Reset();
        }

        public int TotalHealth
        {
            get { return Mathf.Max(1, context.playerBean.health); }
        }

        public int TotalMP
        {
            get { return Mathf.Max(1, context.playerBean.stamina); }
        }

        public int CurrentHealth
        {
            get { return health; }
            set
            {
                // The value is clamped to 0..TotalHealth. recoveryHealth is left alone, so a hit
                // opens a gap that Update then closes.
                health = Mathf.Clamp(value, 0, TotalHealth);
                Changed();
            }
        }

        public float RemainPercentHP
        {
            get { return health * 1f / TotalHealth; }
        }

        public float RemainPercentMP
        {
            get { return mp * 1f / TotalMP; }
        }

        public float RecoveryLinePer
        {
            get { return recoveryHealth / TotalHealth; }
        }

        public void Update()
        {
            // Healing above the line leaves it below health, and only Reset raises it again.
            if (recoveryHealth <= health)
            {
                return;
            }
            // Example: with total 100, recovery at 100, health at 60 and deltaTime 0.1, the line
            // moves to 97. The 40-point gap closes in about 1.33 seconds, and Max stops the line
            // at health.
            recoveryHealth = Mathf.Max(health, recoveryHealth - TotalHealth * RecoverySpeed * Time.deltaTime);
            Changed();
        }

        public void AddMP(int add)
        {
            // MP is capped at TotalMP, but onAddMP still receives the full requested amount.
            mp = Mathf.Min(TotalMP, mp + add);
            if (onAddMP != null)
            {
                onAddMP(add);
            }
            Changed();
        }

        public void Reset()
        {
            health = TotalHealth;
            recoveryHealth = health;
            mp = 0;
            Changed();
        }

        public void InstantDead()
        {
            CurrentHealth = 0;
            string action = string.IsNullOrEmpty(context.opponent.lastAttackAction) ? AnimParam.attack_jab_right : context.opponent.lastAttackAction;
            context.stateSystem.customFightCallbackImpl.CheckIsDead(context, action);
        }

        private void Changed()
        {
            if (onChanged != null)
            {
                onChanged(this);
            }
        }
    }
}
