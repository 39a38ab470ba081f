/// <summary>
/// One profile item row; ProfileCamPos reads its part to aim the camera.
/// </summary>
public class ProfileBean
{
    public string id;
    public string name;
    public string part;
    public int sort;
    public string type;
    public int price;
    public int power;
    public int speed;
    public int stamina;
    public int health;
}
