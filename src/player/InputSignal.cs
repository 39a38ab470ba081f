namespace player
{
    /// <summary>
    /// what a fighter is told to do, by the player's gestures and buttons or by the AI.
    /// </summary>
    public enum InputSignal
    {
        None,
        /// <summary>a normal attack; its parameter is the attack action (AnimParam.attack_*).</summary>
        Attack,
        Move,
        Leap,
        Dodge,
        Defence,
        UnDefence,
        DefenceAutoExit,
        Clinch1,
        Clinch2,
        RagePunch1,
        RagePunch2,
        RagePunch3,
        RagePunch4,
        RagePunch5,
        RagePunch6,
        AggressorClinchAttack,
        DefenderClinchAttack,
        GroundSkill
    }
}
