using UnityEngine;
using playerstate;
using player;

namespace Player.state
{
    /// <summary>
    /// a state of the fighter: it plays its action and answers the inputs and hits that reach it.
    /// </summary>
    public abstract class AbsAnimationState
    {
        /// <summary>
        /// the share of an attack's action at which its blow lands.
        /// </summary>
        public const float HitTime = 0.5f;

        /// <summary>
        /// Shared by every state of one fighter; context and machine are read through it each time,
        /// not stored here.
        /// </summary>
        protected PlayerStateSystem system;
        protected string action;
        protected float enterTime;
        private bool hitDone;

        protected AbsAnimationState(PlayerStateSystem system)
        {
            this.system = system;
        }

        protected PlayerContext context
        {
            get { return system.context; }
        }

        protected PlayerMachine machine
        {
            get { return system.machine; }
        }

        /// <summary>
        /// Every override calls this first: it restarts Elapsed and lets UpdateHit send one blow
        /// again.
        /// </summary>
        public virtual void Enter(object[] args)
        {
            enterTime = Time.time;
            hitDone = false;
        }

        public virtual void Exit()
        {
        }

        public virtual void Update()
        {
        }

        /// <summary>
        /// an input reaches the state; false when it refuses it.
        /// </summary>
        public virtual bool Input(InputSignal signal, object[] parms)
        {
            return false;
        }

        /// <summary>
        /// an opponent's blow reaches the state; by default it misses.
        /// </summary>
        public virtual void Hitted(string attackAction)
        {
        }

        /// <summary>
        /// whether the state may be left for another action now.
        /// </summary>
        public virtual bool CanChangeState()
        {
            return true;
        }

        /// <summary>
        /// Keeps the name in action, which the attack states then send as their blow's damage id.
        /// </summary>
        protected void PlayAction(string action, float fadeTime = 0.1f)
        {
            this.action = action;
            context.animatorController.CrossFade(action, fadeTime);
        }

        protected bool IsActionEnd
        {
            get { return context.animatorController.NormalizedTime >= 1f; }
        }

        protected float Elapsed
        {
            get { return Time.time - enterTime; }
        }

        /// <summary>
        /// once the action reaches its hit time: sends the blow to the opponent when it reaches (or always, on the ground).
        /// </summary>
        /// <returns>true the frame the blow lands.</returns>
        protected bool UpdateHit(string damageID, bool alwaysHits)
        {
            // Nothing happens before half the action (HitTime 0.5); after the first check past it,
            // hitDone stops every later frame, so one Enter sends at most one blow.
            if (hitDone || context.animatorController.NormalizedTime < HitTime)
            {
                return false;
            }
            // Set before the reach test, so a miss also uses up the one chance.
            hitDone = true;
            // A blow lands when alwaysHits is set, when the colliders touched the target, or when
            // the context forces it.
            if (!alwaysHits && !context.playerColliders.isHitTarget && !context.isMustHitTarget)
            {
                return false;
            }
            // Cleared so the next attack needs a fresh touch.
            context.playerColliders.isHitTarget = false;
            context.strategy.attackNum++;
            context.opponent.playerController.HittedInput(damageID);
            return true;
        }

        /// <summary>
        /// a blow lands on this fighter: damage, then whether it is knocked out.
        /// </summary>
        protected void TakeDamage(string attackAction)
        {
            // Damage comes first so the knock-out check sees it; with no callback, no knock-out is
            // checked here.
            system.SufferDamage(attackAction);
            if (system.customFightCallbackImpl != null)
            {
                system.customFightCallbackImpl.CheckIsDead(context, attackAction);
            }
        }

        protected void ChangeState(PlayerState key, params object[] args)
        {
            machine.ChangeState(key, args);
        }

        protected static T Arg<T>(object[] args, int idx, T defaultValue)
        {
            // Gives defaultValue when args is null or too short, or holds null or another type at
            // idx; for example, Arg(null, 0, false) is false.
            return args != null && args.Length > idx && args[idx] is T ? (T)args[idx] : defaultValue;
        }
    }
}
