/// <summary>
/// One name row; ShRandomName takes first and last names from independently chosen rows.
/// </summary>
public class RandomNameBean
{
    public int id;
    public string first_name;
    public string last_name;
}
