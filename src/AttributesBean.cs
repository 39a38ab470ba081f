/// <summary>
/// Plain data row for one attribute entry, with public fields only.
/// </summary>
public class AttributesBean
{
    public int id;
    public int point;
    public int count;
    public string type;
}
