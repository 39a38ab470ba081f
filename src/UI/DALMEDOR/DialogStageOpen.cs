/*
 * Shows a stage-opened notice with two message variants, fight night and champion. Each Show picks
 * one from the chapter chosen in BFTemp.
 */
using UnityEngine;
using Database;
using Config;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class DialogStageOpen : brinenor.ui.AbsDialogPage
    {
        Transform fightNight;
        Transform champion;

        public DialogStageOpen()
            : base(brinenor.ui.UILife.Local, "stage_open")
        {

        }

        protected override string ClosePath()
        {
            return "refill_energy_tanchuang/stage_open_close";
        }

        protected override void Initiate()
        {
            InitButton("stage_open_button/stage_open_normalbutton", BtnClose);
            fightNight = panelTrans.Find("stage_open_button/information_1");
            champion = panelTrans.Find("stage_open_button/information_2");
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);

            // Both variants are hidden first, so exactly one ends up visible.
            fightNight.UIHide();
            champion.UIHide();

            // A chapter choice of 0 always shows the fight-night text. For any other value, the
            // config bean at index ChapterChoose - 1 decides, so a choice of 3 looks up bean 2.
            if (BFTemp.ChapterChoose == 0)
            {
                fightNight.UIShow();
            }
            else
            {
                ChapterBean chapter = SdConfig.Instance.shChapter.GetBean(BFTemp.ChapterChoose - 1);

                if (GameDataHelper.IsFightNight(chapter))
                {
                    fightNight.UIShow();
                }
                else
                {
                    champion.UIShow();
                }
            }
            
        }

        void BtnClose()
        {
            brinenor.ui.PageManager.Instance.Last();
        }
    }
}
