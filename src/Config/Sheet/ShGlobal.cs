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

        /// <summary>
        /// how hard the first fighter struggles against the second in a clinch: the ratio of their strengths.
        /// </summary>
        public float GetClinchStruggleFactor(Player.PlayerContext self, Player.PlayerContext opponent)
        {
            return self.playerBean.strength * 1f / UnityEngine.Mathf.Max(1, opponent.playerBean.strength);
        }

        protected override bool Equals(GlobalBean bean, int key)
        {
            return bean.id == key;
        }
    }
}
