/// <summary>
/// Plain data row for one skill, with public fields and no behavior.
/// </summary>
public class SkillBean
{
    public string id;
    public string name;
    public string desc;
    public int skill_type;
    public int cost_mp;
    public string unlock;
    public int sort;
    public int upgrade;
}
