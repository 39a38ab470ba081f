/// <summary>
/// A plain data holder for a skill name, its level, harm and silver.
/// </summary>
public class UpgradeBean
{
    public string skill;
    public int level;
    public float harm;
    public int silver;
}
