// 技能解锁条件 "力量,速度,耐力,生命" 的下标
public enum ProfileItemType
{
    strength = 0,
    speed = 1,
    stamina = 2,
    health = 3,
}
