/*
 * Builds the "level_warn" dialog, which offers two ways onward: the gym button opens the training
 * page, and the fight button starts a quick match through PageQuickPlay.Play.
 */
using UnityEngine;
using Util;
using brinenor.ui;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
    public class DialogLevelWarn : AbsDialogPage
    {
        public DialogLevelWarn()
            : base(UILife.Local, "level_warn")
        {
        }

        protected override void Initiate()
        {
            // The child names must match the objects in the dialog's prefab.
            panelTrans.AddButtonScriptInChild("go_gym", BtnGym);
            panelTrans.AddButtonScriptInChild("btn_fight", BtnFight);
        }

        void BtnFight()
        {
            PageQuickPlay.Play();
        }

        void BtnGym()
        {
            PageManager.Instance.Show<PageTrain>();
        }

        protected override string ClosePath()
        {
            return "rate_tanchuang/btn_close";
        }
    }
}
