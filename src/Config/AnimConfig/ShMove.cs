/*
 * Loads movement rows from a JSON sheet, each with a distance and a duration, and finds them by
 * exact name. JumpFront returns the row named jump_front, or null if it is missing.
 */
using Config.Sheet;

namespace Config.AnimConfig
{
    public class MoveBean
    {
        public string name;
        public float dis;
        public float duration;
    }

    public class ShMove : AbsExcelSheet<MoveBean, string>
    {
        public ShMove(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(MoveBean bean, string key)
        {
            return bean.name == key;
        }

        public MoveBean JumpFront
        {
            get { return GetBean("jump_front"); }
        }
    }
}
