/*
 * The callbacks the fight code calls at damage, death checks, clinches, dodges and ground skills.
 * Most of them receive the PlayerContext involved.
 */
using Player;

namespace player
{
    /// <summary>
    /// what the fight does when the fighters' states reach its turning points: damage, clinches, dodges.
    /// </summary>
    public interface IFightCallback
    {
        int OnSufferDamage(PlayerContext context, string attackAction);

        /// <summary>
        /// PlayerHealth.InstantDead calls this after setting health to zero. It passes the
        /// opponent's last attack action, or a right jab when none is recorded.
        /// </summary>
        void CheckIsDead(PlayerContext context, string attackAction);

        void OnInputClinch();

        void OnEnterClinchTakeDown(PlayerContext context, bool isPerfect);

        void OnClinchTakeDownLanded(PlayerContext context, bool isPerfect);

        void OnClinchFailed(PlayerContext context);

        void OnEnterClinchFinished(PlayerContext context);

        void OnClinchFinished(PlayerContext context);

        void OnAggressorClinchReady(PlayerContext context);

        void OnDefenderClinchReady(PlayerContext context);

        void OnDodgeFinished();

        void OnGroundSkillEnterA(PlayerContext context);

        void OnGroundSkillReadyA(PlayerContext context);
    }
}
