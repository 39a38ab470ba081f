/*
 * Loads name rows keyed by id and builds random full names from them.
 */
using UnityEngine;

namespace Config.Sheet
{
    public class ShRandomName : AbsExcelSheet<RandomNameBean, int>
    {
        public ShRandomName(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(RandomNameBean bean, int key)
        {
            return bean.id == key;
        }

        // 名和姓各自随机
        public string GetName()
        {
            // The two picks are independent, so first and last names often come from different
            // rows. An empty sheet throws.
            string first = listBean[Random.Range(0, listBean.Count)].first_name;
            string last = listBean[Random.Range(0, listBean.Count)].last_name;
            return first + " " + last;
        }
    }
}
