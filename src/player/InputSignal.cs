namespace player
{
    public enum InputSignal
    {
        None,
        Move,
        Leap,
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
        GroundSkill,
        AggressorClinchAttack,
        DefenderClinchAttack,
    }
}
