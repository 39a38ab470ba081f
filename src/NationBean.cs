/// <summary>
/// Plain data row for one nation, with public fields and no behavior.
/// </summary>
public class NationBean
{
    public int id;
    public string name;
    public int color;
}
