/// <summary>
/// One loading tip row: an id and its display text.
/// </summary>
public class LoadingTipsBean
{
    public int id;
    public string Text;
}
