namespace Player
{
    /// <summary>
    /// the index of a skill slot in PlayerSkills.slots.
    /// </summary>
    public enum SlotIdx
    {
        Normal = 0,
        Clinch = 1
    }
}
