/// <summary>
/// Hair color row; both color strings are parsed by ShSkinColor.ParseColor.
/// </summary>
public class HairColorBean
{
    public int id;
    public string color;
    public string menu_color;
}
