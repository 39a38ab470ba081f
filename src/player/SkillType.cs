namespace Player
{
    /// <summary>
    /// the skill_type of a SkillBean.
    /// </summary>
    public enum SkillType
    {
        Normal = 1,
        Clinch = 2
    }
}
