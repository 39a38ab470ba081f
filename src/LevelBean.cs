/// <summary>
/// Plain data row for one level, with public fields and no behavior.
/// </summary>
public class LevelBean
{
    public int id;
    public int chapter;
    public string player;
    public int round;
    public int time;
}
