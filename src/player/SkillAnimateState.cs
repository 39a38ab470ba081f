namespace Player
{
    /// <summary>
    /// what a menu model is doing: standing in its idle, showing a skill, or reeling from one.
    /// </summary>
    public enum SkillAnimateState
    {
        Idle,
        PlaySkill,
        Hitted
    }
}
