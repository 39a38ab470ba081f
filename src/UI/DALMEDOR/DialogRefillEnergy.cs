/*
 * Lets the player refill energy to its maximum. The price is energy_cost per missing point, paid
 * in silver when energy_cost_type is 1 and in gold otherwise. Show draws the state at once, then
 * schedules Update every second to redraw current energy, price and time to the next point; Close
 * cancels that timer. The refill button closes the dialog if energy is already full, fills it and
 * closes if payment succeeds, and stays open if payment fails. The top bar is refreshed in every
 * case.
 */
using UnityEngine;
using Util;
using jalriNor.Unity;
using Database;
using Config.Sheet;
using yX.Cs;
using jalriNor.Unity.GameObjects;
using brinenor.ui;

namespace UI.DALMEDOR
{
    public class DialogRefillEnergy : AbsDialogPage
    {
        UILabel lbCost;
        UILabel lbCurEnergy;
        UILabel lbWaitTime;
        UISprite iconCurrency;

        /// <summary>
        /// Handle to the per-second redraw, kept so that a repeat Show or a Close can cancel it.
        /// </summary>
        ITimeEvent timeEvent;
        UILabel lbDesc;

        public DialogRefillEnergy()
            : base(brinenor.ui.UILife.Local, "refill_energy")
        {

        }

        protected override string ClosePath()
        {
            return "refill_energy_tanchuang/refill_energy_close";
        }

        protected override void Initiate()
        {
            lbCost = panelTrans.FindComponent<UILabel>("refill_energy_button/refill_energy_123456");
            iconCurrency = panelTrans.FindComponent<UISprite>("refill_energy_button/refill_energy_bucks_icon");
            lbCurEnergy = panelTrans.FindComponent<UILabel>("refill_energy_button/information_1");
            lbWaitTime = panelTrans.FindComponent<UILabel>("refill_energy_button/information_2");
            lbDesc = panelTrans.FindComponent<UILabel>("refill_energy_button/information_3");

            this.InitButton("refill_energy_button/refill_energy_redlButton", BtnRefill);

            // The currency icon is chosen once here because the cost type comes from the global
            // sheet.
            if (ShGlobal.G.energy_cost_type == 1)
            {
                iconCurrency.SetSpriteName("bucks_icon");
            }
            else
            {
                iconCurrency.SetSpriteName("gems_icon");
            }

        }

        void BtnRefill()
        {
            if (BFController.Instance.model.EnergyManager.IsFull())
            {
                PageManager.Instance.Last();
            }
            else if (Cost())
            {
                // Payment happens first; if it fails, energy is left unchanged and the dialog
                // stays open.
                BFController.Instance.model.Energy =
                    BFController.Instance.model.EnergyManager.MaxNum;

                PageManager.Instance.Last();
            }

            PageManager.Instance.GetPage<PageTopBar>().Refresh();
        }

        bool Cost()
        {
            // Example: 3 points short with energy_cost 5 costs 15, the same product Update shows
            // as the button's price.
            int cost = BFController.Instance.model.EnergyManager.ShortNumToFull * ShGlobal.G.energy_cost;
            if (ShGlobal.G.energy_cost_type == 1)
            {
                // The success flag decides whether the consume event is logged and whether energy
                // is filled.
                bool success = BFController.Instance.ChangeSilver(-cost);

                if (success)
                    Singleton<FlurryLogger>.Instance.Silver_Consume("buy_energy", cost.ToString());

                return success;

            }
            else {
                bool success = BFController.Instance.ChangeGold(-cost);

                if(success)
                    Singleton<FlurryLogger>.Instance.Gold_Consumed("buy_energy", cost.ToString());

                return success;
            }
        }

        public override void Show(params object[] parms)
        {
			base.Show(parms);
            Update(0, 0);
            // Cancelling any earlier event first stops a second Show from leaving two timers
            // redrawing.
            if (timeEvent != null)
            {
                timeEvent.Cancel();
            }
            timeEvent = TimeHandler.Instance.Call<DialogRefillEnergy>().Schedule(1, -1, Update);
        }

        public override void Close()
        {
            base.Close();
            timeEvent.Cancel();
        }

        /// <summary>
        /// Runs on each tick. The scheduler's two int arguments are not read, which lets Show call
        /// it with zeros.
        /// </summary>
        public void Update(int curTime, int totTime)
        {
            if (BFController.Instance.model.EnergyManager.IsFull())
            {
                lbDesc.text = "[FFCC00]Energy is full![-]";

                lbCurEnergy.text = string.Format("[00ff00]{0:D2}[-]/{1:D2}",
                   BFController.Instance.model.Energy,
                    ShGlobal.G.energy_max);
                // The wait line and currency icon are turned off here and back on in the other
                // branch, because the same objects are reused on every tick.
                lbWaitTime.gameObject.active = false;
                lbCost.text = "OK";
                iconCurrency.gameObject.active = false;
            }
            else
            {
                lbDesc.text = "[FFCC00]Refill your energy instantly![-]";

                lbCurEnergy.text = string.Format("[ff0033]{0:D2}[-]/{1:D2}",
                    BFController.Instance.model.Energy,
                    ShGlobal.G.energy_max);

                lbCost.text = (BFController.Instance.model.EnergyManager.ShortNumToFull * ShGlobal.G.energy_cost).ToString();
                iconCurrency.gameObject.active = true;

                int waitTime = BFController.Instance.model.EnergyManager.RemainRecoveryTimeSec();
                lbWaitTime.gameObject.active = true;

                // Example: 125 seconds left gives 125 / 60 = 2 and 125 % 60 = 5, shown as "+1
                // WAIT: 02m05s".
                lbWaitTime.text = string.Format("+1 WAIT: {0:D2}m{1:D2}s", waitTime / 60, waitTime % 60);
            }
        }
    }
}
