/*
 * Loads gym rows and publishes the first one as the static G. G stays null until a ShGym is
 * constructed.
 */
namespace Config.Sheet
{
    public class ShGym : AbsExcelSheet<GymBean, int>
    {
        private static GymBean _g;
        public static GymBean G
        {
            get { return _g; }
        }

        public ShGym(string fileName) : base(fileName)
        {
            // Throws when the sheet has no rows.
            _g = listBean[0];
        }

        protected override bool Equals(GymBean bean, int key)
        {
            return bean.id == key;
        }
    }
}
