/// <summary>
/// Plain data row for one battle between two players and its result.
/// </summary>
public class BattleBean
{
    public string player_1;
    public string player_2;
    public int result;
}
