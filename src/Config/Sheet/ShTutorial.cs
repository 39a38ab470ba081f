/*
 * Loads tutorial rows, sorts them by Step once when constructed, and matches lookups by Step.
 */
namespace Config.Sheet
{
    public class ShTutorial : AbsExcelSheet<TutorialBean, int>
    {
        public ShTutorial(string fileName) : base(fileName)
        {
            listBean.Sort((TutorialBean a, TutorialBean b) => {
                // Example: steps 3, 1, 2 end up in ListBean as 1, 2, 3.
                return a.Step - b.Step;
            });
        }

        protected override bool Equals(TutorialBean bean, int key)
        {
            return bean.Step == key;
        }
    }
}
