/*
 * Loads limited-time offer rows keyed by id. GetLtoBean returns the first row and throws on an
 * empty sheet.
 */
namespace Config.Sheet
{
    public class ShLTOffer : AbsExcelSheet<LTOfferBean, int>
    {
        public ShLTOffer(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(LTOfferBean bean, int key)
        {
            return bean.id == key;
        }

        // 限时礼包只有一档
        public LTOfferBean GetLtoBean()
        {
            return listBean[0];
        }
    }
}
