/// <summary>
/// Plain data row for one store slot, with all fields public.
/// </summary>
public class StoreBean
{
    public int slot;
    public string name;
    public int refresh;
    public string id;
    public string num;
    public string rate;
    public string cost_type;
    public string cost;
}
