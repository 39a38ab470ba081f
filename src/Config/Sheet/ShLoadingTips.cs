/*
 * Loads loading-tip rows and matches them by id, adding nothing beyond the base sheet.
 */
namespace Config.Sheet
{
    public class ShLoadingTips : AbsExcelSheet<LoadingTipsBean, int>
    {
        public ShLoadingTips(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(LoadingTipsBean bean, int key)
        {
            return bean.id == key;
        }
    }
}
