/*
 * Confirmation dialog for buying a training session with gold. Show stores the training id, and
 * Initiate shows the configured gym cost. The buy button deducts that cost, and only if the
 * deduction succeeds does it log the spend and start the training.
 */
using UnityEngine;
using Config.Sheet;
using jalriNor.Unity;
using yX.Cs;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class DialogTrainBuy : brinenor.ui.AbsDialogPage
    {
        int trainID;

        UILabel lbCost;

        public DialogTrainBuy()
            : base(brinenor.ui.UILife.Local, "training_buy")
        {

        }

        protected override string ClosePath()
        {
            return "training_buy_tanchuang/training_buy_close";
        }

        public override void Show(params object[] parms)
        {
			base.Show(parms);
            // The first parameter must exist and be a boxed int, otherwise this throws; BtnBuy
            // uses the stored id.
            trainID = (int)parms[0];
        }

        protected override void Initiate()
        {
            lbCost = panelTrans.FindComponent<UILabel>("training_buy_tanchuang/lb_num");
            lbCost.text = ShGlobal.G.gym_cost.ToString();
            InitButton("training_buy_button/training_buy_redbutton", BtnBuy);
        }

        void BtnBuy()
        {
            bool success = BFController.Instance.ChangeGold(-ShGlobal.G.gym_cost);
            if (success)
            {
                Singleton<FlurryLogger>.Instance.Gold_Consumed("buy_train", ShGlobal.G.gym_cost.ToString());
                PageTrain.TrainEntrance.DoTrain(trainID);

            }

        }
    }
}
