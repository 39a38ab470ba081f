/*
 * Holds the skill sheet keyed by string id. At load time it keeps the rows with a nonzero
 * `upgrade` as the skill page's list, ordered by `sort`. Queries combine that list with the
 * player's save: unlocked skills first, the skills whose needs the player's attributes meet, and
 * how many skills could be upgraded now. The last one reads `BFPlayer`, `BFSkill`, `BFWealth` and
 * the upgrade sheet.
 */
using System.Collections.Generic;
using Database;
using player.Util;

namespace Config.Sheet
{
    public class ShSkill : AbsExcelSheet<SkillBean, string>
    {
        // 技能界面里可升级的技能
        public List<SkillBean> upgradableSkills = new List<SkillBean>();

        public ShSkill(string fileName) : base(fileName)
        {
            for (int i = 0; i < listBean.Count; i++)
            {
                if (listBean[i].upgrade != 0)
                {
                    upgradableSkills.Add(listBean[i]);
                }
            }
            // Orders by ascending `sort`. `List.Sort` is not stable, so rows with equal `sort` may
            // come out in any order.
            upgradableSkills.Sort((SkillBean a, SkillBean b) => {
                return a.sort - b.sort;
            });
        }

        protected override bool Equals(SkillBean bean, string key)
        {
            return bean.id == key;
        }

        // 已解锁的排在前面
        public List<SkillBean> GetSortedUpgradableSkill()
        {
            // Sorts a copy, so the shared `upgradableSkills` list keeps its `sort` order for other
            // callers.
            List<SkillBean> list = new List<SkillBean>(upgradableSkills);
            list.Sort((SkillBean a, SkillBean b) => {
                bool unlockedA = BFPlayer.IsSkillUnLock(a);
                bool unlockedB = BFPlayer.IsSkillUnLock(b);
                if (unlockedA != unlockedB)
                {
                    // An unlocked skill comes before a locked one; skills in the same state fall
                    // back to `sort`.
                    return unlockedA ? -1 : 1;
                }
                return a.sort - b.sort;
            });
            return list;
        }

        // 玩家属性已满足解锁条件的技能
        public string[] GetUnlockSkill(PlayerBean player)
        {
            List<string> list = new List<string>();
            string[] ids = StringHelper.Split2StringTrim(player.skill, ',');
            for (int i = 0; i < ids.Length; i++)
            {
                // Ids in the player's comma-separated `skill` field that have no row in the sheet
                // are skipped.
                SkillBean bean = GetBean(ids[i]);
                if (bean != null && bean.IsSkillUnlock(player))
                {
                    list.Add(ids[i]);
                }
            }
            return list.ToArray();
        }

        // 已解锁、未满级且银币够升级的技能数
        public int NumCanUpgradeSkill()
        {
            int n = 0;
            for (int i = 0; i < upgradableSkills.Count; i++)
            {
                SkillBean bean = upgradableSkills[i];
                // Locked skills and skills already at max level can't be upgraded, so they are not
                // counted.
                if (!BFPlayer.IsSkillUnLock(bean) || BFSkill.IsMaxLevel(bean.id))
                {
                    continue;
                }
                UpgradeBean next = SdConfig.Instance.shUpgrade.GetNextLevelBean(bean.id);
                // A skill counts when a next-level row exists and its silver cost is at most the
                // player's silver; an equal amount is enough.
                if (next != null && next.silver <= BFWealth.Silver)
                {
                    n++;
                }
            }
            return n;
        }
    }
}
