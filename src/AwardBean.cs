/// <summary>
/// Plain data row pairing a rank with a silver amount; no behavior.
/// </summary>
public class AwardBean
{
    public int rank;
    public int silver;
}
