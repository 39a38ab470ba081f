/// <summary>
/// One daily bonus row; item, num and rate are parallel comma-separated lists.
/// </summary>
public class DailyBonusBean
{
    public int slot;
    public string item;
    public string num;
    public string rate;
    public string icon;
}
