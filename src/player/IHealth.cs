namespace Player
{
    /// <summary>
    /// a fighter's health (HP) and energy (MP) in a round.
    /// </summary>
    public interface IHealth
    {
        int CurrentHealth { get; set; }

        float RemainPercentHP { get; }

        float RemainPercentMP { get; }

        /// <summary>
        /// the delayed line that follows the HP bar down after a hit.
        /// </summary>
        float RecoveryLinePer { get; }

        void Update();

        void AddMP(int mp);

        void Reset();

        void InstantDead();
    }
}
