/// <summary>
/// One fighter's data row. ShGlobal.GetClinchStruggleFactor divides this strength by the
/// opponent's, with the opponent's floored at 1; for example, 30 against 20 gives 1.5.
/// </summary>
public class PlayerBean
{
    public string uid;
    public string name;
    public string nation;
    public int strength;
    public int speed;
    public int stamina;
    public int health;
    public int dodge;
    public float ai;
    public string skill;
    public int skill_level;
    public string trunks;
    public string glove;
    public string hair;
    public string huzi_up;
    public string huzi_down;
    public string tattoo_front;
    public string tattoo_back;
    public string tattoo_shoubi;
    public int hair_color;
    public int skin_color;
}
