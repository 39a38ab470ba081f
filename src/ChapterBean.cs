/// <summary>
/// Plain data row for one chapter; its type column takes ChapterType values.
/// </summary>
public class ChapterBean
{
    public int chapter;
    public int type;
    public string name;
    public int belt;
    public int img;
    public string reward;
}
