/*
 * Extension helpers over config and player beans: a skill unlock check, a chapter type test, a
 * stat total, JSON output, a skill level lookup and a mapping from input signals to string IDs.
 */
using player;
using player.Util;
using Config;
using Config.JsonConfig;
using Config.Sheet;


namespace Database{
    using jalriNor.Unity;
    using UI.DALMEDOR;
    using UnityEngine;

public static class GameDataHelper
{
    public static bool IsSkillUnlock(this SkillBean skill, PlayerBean player)
    {
        // The unlock string is a comma list of thresholds, read at the indices given by
        // ProfileItemType. The skill unlocks only when all four stats reach their thresholds, so
        // one stat below its entry fails the whole check.
        int[] unlock = StringHelper.Split2IntegerArray(skill.unlock, ',');
        return unlock[(int)ProfileItemType.strength] <= player.strength &&
               unlock[(int)ProfileItemType.speed] <= player.speed &&
               unlock[(int)ProfileItemType.stamina] <= player.stamina &&
               unlock[(int)ProfileItemType.health] <= player.health;
    }

    public static bool IsFightNight(this ChapterBean bean)
    {
        return bean.type == (int)ChapterType.FightNight;
    }

    public static int GetRankOfPlayer(this PlayerBean bean)
    {
        // Plain sum of the four stats; e.g. 10+20+30+40 gives 100.
        return bean.strength + bean.speed +
               bean.stamina + bean.health;
    }

    public static string toJson(this PlayerBean bean)
    {
        return LitJson.JsonMapper.ToJson(bean);
    }

    public static int GetSkillLevel(this PlayerBean bean, string skillID)
    {
        // For this uid the level comes from the saved skill levels in BFSkill; any other player
        // uses the skill_level stored on its own bean.
        if (bean.uid == "playerUID_playerUID")
        {
            return BFSkill.SkillLevel(skillID);
        }
        return bean.skill_level;
    }

    public static string Convert2StringID(this InputSignal signal)
    {
        switch (signal)
        {
            case InputSignal.Clinch1:
                return "clinch_1";
            case InputSignal.Clinch2:
                return "clinch_2";
            case InputSignal.RagePunch1:
                return "ragepunch_1";
            case InputSignal.RagePunch2:
                return "ragepunch_2";
            case InputSignal.RagePunch3:
                return "ragepunch_3";
            case InputSignal.RagePunch4:
                return "ragepunch_4";
            case InputSignal.RagePunch5:
                return "ragepunch_5";
            case InputSignal.RagePunch6:
                return "ragepunch_6";
            // Any signal not listed above yields string.Empty.
            default:
                return string.Empty;
        }
    }

}
}
