/// <summary>
/// Named numeric range with min and max bounds, kept as plain data.
/// </summary>
public class IntervalBean
{
    public string name;
    public double min;
    public double max;
}
