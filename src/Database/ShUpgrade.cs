/*
 * Reads the skill upgrade sheet, one row per skill and level, and resolves rows for a player's
 * current or next level through BFSkill. The constructor records each skill's level in maxLevel
 * and the largest harm across all rows.
 */
using System.Collections.Generic;
using System.Linq;
using Config.JsonConfig;
using player;
using player.Util;
using Config;
using Config.Sheet;
using UnityEngine;

namespace Database {
	
	public class ShUpgrade : AbsExcelSheet<UpgradeBean, string> {
		/// <summary>
		/// Static, so it is shared by all instances and reset to -1 by each construction; it stays
		/// -1 if the sheet has no rows.
		/// </summary>
		public static float maxSkillHarm;

		Dictionary<string, int> maxLevel = new Dictionary<string, int>();

		public ShUpgrade(string fileName) : base(fileName) {
			maxSkillHarm = -1f;
			for (int i = 0; i < listBean.Count; i++) {
				var bean = listBean[i];
				DictionaryHelper.UpdateGreaterValue(maxLevel, bean.skill, bean.level);
				maxSkillHarm = Mathf.Max(maxSkillHarm, bean.harm);
			}
		}

		protected override bool Equals(UpgradeBean bean, string key) {
			// Exact, case-sensitive skill match.
			return bean.skill == key;
		}

		// 获取当前等级的技能表
		public UpgradeBean GetPlayerCurrentLevelBean(string id) {
			int level = BFSkill.SkillLevel(id);

			return GetLevelBean(id, level);
		}

		// 获取下一级的技能表
		public UpgradeBean GetNextLevelBean(string id) {
			// When no row has level+1, e.g. past the last level, GetLevelBean returns null.
			int level = BFSkill.SkillLevel(id) + 1;
			return GetLevelBean(id, level);
		}

		// 获取某一等级的技能表
		public UpgradeBean GetLevelBean(string id, int level) 
		{
			// Linear scan; with duplicate skill and level rows, the first one wins.
			for (int i = 0; i < listBean.Count; i++) {
				var bean = listBean[i];
				if (bean.skill == id && bean.level == level) {
					return bean;
				}
			}
			return null;
		}

		public int MaxLevel(string skillID) {
			// Throws KeyNotFoundException for a skill id not in the sheet.
			return maxLevel[skillID];
		}
	}

}
