/*
 * Daily bonus rows are keyed by slot. GetBonus parses a row's comma-separated item, num and rate
 * lists and fills the caller's arrays through weighted draws.
 */
using player.Util;
using UnityEngine;

namespace Config.Sheet
{
    public class ShDailyBonus : AbsExcelSheet<DailyBonusBean, int>
    {
        public ShDailyBonus(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(DailyBonusBean bean, int key)
        {
            return bean.slot == key;
        }

        // 按权重抽出奖励：第7天两份，其余一份
        public void GetBonus(DailyBonusBean bean, ref string[] bonusID, ref int[] bonusNum)
        {
            string[] items = StringHelper.Split2StringTrim(bean.item, ',');
            int[] nums = StringHelper.Split2IntegerArray(bean.num, ',');
            int[] rates = StringHelper.Split2IntegerArray(bean.rate, ',');
            // Slots count from zero, so slot 6 draws twice and both arrays then need at least two
            // entries.
            int n = bean.slot == 6 ? 2 : 1;
            for (int i = 0; i < n; i++)
            {
                int idx = RandomHelper.RandomWeights(rates);
                bonusID[i] = items[idx];
                bonusNum[i] = nums[idx];
                // Zeroing this rate keeps the same entry out of the next draw.
                rates[idx] = 0;
            }
        }
    }
}
