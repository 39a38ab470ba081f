/// <summary>
/// Plain data row for one achievement, with public fields and no behavior.
/// </summary>
public class AchievementBean
{
    public int id;
    public int type;
    public int parameter;
    public string name;
    public string icon;
    public int award_type;
    public int award;
}
