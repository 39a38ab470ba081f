/*
 * Keeps each upgradable skill's level in PlayerPrefs under the skill id itself, defaulting to
 * level 1. Upgrades raise the level one step at a time up to the upgrade sheet's maximum, and each
 * step is reported to achievements.
 */
using UnityEngine;

namespace Database
{
    public class BFSkill
    {
        public static void NewUser()
        {
            foreach (SkillBean bean in SdConfig.Instance.shSkill.upgradableSkills)
                PlayerPrefs.SetInt(bean.id, 1);
        }
        public static int SkillLevel(string id)
        {
            return PlayerPrefs.GetInt(id, 1);
        }

        /// <summary>
        /// Each successful step adds 1 to the SkillLevel achievement. A call made at max level
        /// changes nothing.
        /// </summary>
        public static void UpgradeSkill(string id)
        {
            if(!IsMaxLevel(id))
            {
                PlayerPrefs.SetInt(id, SkillLevel(id) + 1);
                BFAchievement.AddParmWithType((int)SheetEnum.Achievement_Type.SkillLevel, 1);
            }
        }

        public static bool IsMaxLevel(string id)
        {
            return SkillLevel(id) == SdConfig.Instance.shUpgrade.MaxLevel(id);
        }
    }
}
