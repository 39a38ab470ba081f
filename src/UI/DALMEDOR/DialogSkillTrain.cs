/*
 * Shows the ability dialog, whose single red button opens the training page; the close button sits
 * at the path ClosePath returns.
 */
using UnityEngine;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
    public class DialogSkillTrain : brinenor.ui.AbsDialogPage
    {
        public DialogSkillTrain()
            : base(brinenor.ui.UILife.Local, "ability")
        {

        }

        protected override string ClosePath()
        {
            return "ability_tanchuang/ability_close";
        }

        protected override void Initiate()
        {
            InitButton("ability_button/ability_redbutton",BtnGoGym);
        }

        void BtnGoGym()
        {
            brinenor.ui.PageManager.Instance.Show<PageTrain>();
        }
    }
}
