/// <summary>
/// Plain data row for one skin tone, with body, face and menu color strings.
/// </summary>
public class SkinColorBean
{
    public int id;
    public string body_color;
    public string face_color;
    public string menu_color;
}
