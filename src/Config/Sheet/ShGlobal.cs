namespace Config.Sheet
{
    public class ShGlobal : AbsExcelSheet<GlobalBean, int>
    {
        private static GlobalBean _g;
        public static GlobalBean G
        {
            get { return _g; }
        }

        public ShGlobal(string fileName) : base(fileName)
        {
            _g = listBean[0];
        }

        protected override bool Equals(GlobalBean bean, int key)
        {
            return bean.id == key;
        }
    }
}
