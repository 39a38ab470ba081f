/// <summary>
/// Container for sheet enums, whose explicit values must match the numbers stored in the sheets.
/// </summary>
public class SheetEnum
{
    // 成就表的 type 列
    public enum Achievement_Type
    {
        Strength = 5,
        Speed = 6,
        Stamina = 7,
        Health = 8,
        SkillLevel = 9,
    }
}
