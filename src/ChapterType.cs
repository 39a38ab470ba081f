// 章节表的 type 列
public enum ChapterType
{
    FightNight = 0,
}
