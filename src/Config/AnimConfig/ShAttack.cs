/*
 * Loads attack rows from a JSON sheet and finds them by exact name. Clinch returns the row named
 * clinch, or null when the sheet has none.
 */
using Config.Sheet;

namespace Config.AnimConfig
{
    public class AttackBean
    {
        public string name;
        public float player_gap;
    }

    public class ShAttack : AbsExcelSheet<AttackBean, string>
    {
        public ShAttack(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(AttackBean bean, string key)
        {
            return bean.name == key;
        }

        public AttackBean Clinch
        {
            get { return GetBean("clinch"); }
        }
    }
}
