/// <summary>
/// One limited-time offer row; ShLTOffer only ever uses the first.
/// </summary>
public class LTOfferBean
{
    public int id;
    public int time;
    public int gold;
    public int silver;
    public string item1;
    public string item2;
}
