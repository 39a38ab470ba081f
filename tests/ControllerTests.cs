/*
 * Tests the controller's changes to silver, gold and energy and the store's payment flow, using
 * the controller, manager, config and Tap that PageTest provides. A refused change leaves the
 * amount as it was and opens the matching dialog. A purchase grants nothing until
 * DoodlePlatform.Pay is called with the product's index.
 */
using brinenor.ui;
using Config.Sheet;
using Database;
using UI.DALMEDOR;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ControllerTests : PageTest
    {
        /// <summary>
        /// Reads the child's own active flag, not its parents'; a path that does not exist makes
        /// Find return null and the call throw.
        /// </summary>
        static bool Shown(AbsPage page, string path)
        {
            return page.panelTrans.Find(path).gameObject.activeSelf;
        }

        [Fact]
        public void ShortOfCurrencyOpensItsDialogWhoseButtonOpensItsShopTab()
        {
            int silver = BFWealth.Silver;
            // Spending exactly what is held is allowed and leaves 0; one more is refused and
            // changes nothing.
            Assert.True(controller.ChangeSilver(-silver));
            Assert.Equal(0, BFWealth.Silver);
            Assert.False(controller.ChangeSilver(-1));
            Assert.Equal(0, BFWealth.Silver);
            // The refusal leaves the not-enough dialog as the current page, its icon telling which
            // currency ran short.
            DialogNotEnoughCurrency dialog = Assert.IsType<DialogNotEnoughCurrency>(manager.CurrentPage);
            Assert.Equal("coin3", dialog.panelTrans.FindComponent<UISprite>("not-enough-cash_tanchuang/not-enough-cash_bucks_icon").spriteName);
            // The dialog's button opens the shop on the missing currency's tab: the coin tab for
            // silver here, the gold tab below.
            Tap(dialog, "not-enough-cash_button/not-enough-cash_normalbutton");
            PageInPurchase shop = Assert.IsType<PageInPurchase>(manager.CurrentPage);
            Assert.True(Shown(shop, "shop_coin") && !Shown(shop, "shop_gold"));

            int gold = BFWealth.Gold;
            // One more than is held is refused and the gold stays as it was.
            Assert.False(controller.ChangeGold(-gold - 1));
            Assert.Equal(gold, BFWealth.Gold);
            Tap(manager.CurrentPage, "not-enough-cash_button/not-enough-cash_normalbutton");
            Assert.True(Shown(shop, "shop_gold") && !Shown(shop, "shop_coin"));
            Assert.True(controller.ChangeGold(5));
            Assert.Equal(gold + 5, BFWealth.Gold);
            // A successful change also updates the top bar's gold label.
            Assert.Equal((gold + 5).ToString(), manager.GetPage<PageTopBar>().panelTrans.FindComponent<UILabel>("main_goldbar/main_gold_num").text);
        }

        [Fact]
        public void EnergyIsSpentAndComesBackEachRecoveryTimeUpToItsMaximum()
        {
            PageTopBar bar = manager.Show<PageTopBar>();
            UILabel label = bar.panelTrans.FindComponent<UILabel>("main_stbar/main_st_num");
            RecoveryData energy = controller.model.EnergyManager;
            int max = energy.MaxNum;
            Assert.True(controller.ChangeEnergy(-max));
            Assert.Equal("0/" + max, label.text);
            // A full refill from empty takes max recovery times, less up to five seconds already
            // passed; e.g. max 10 and energy_time 300 give 2995 to 3000.
            Assert.InRange(energy.RemainFullTimeSec(), max * ShGlobal.G.energy_time - 5, max * ShGlobal.G.energy_time);
            // The refused spend opens the refill dialog and leaves energy at 0.
            Assert.False(controller.ChangeEnergy(-1));
            Assert.IsType<DialogRefillEnergy>(manager.CurrentPage);
            Assert.Equal(0, controller.model.Energy);

            // two recovery times and a little later the controller's check, once a second, gives two back; the little is lost
            energy.TimeStampSec -= 2 * ShGlobal.G.energy_time + 5;
            EngineLoop.Run(1.1f);
            Assert.Equal(2, controller.model.Energy);
            Assert.Equal("2/" + max, label.text);
            // An update straight after finds nothing more to give.
            Assert.False(controller.model.UpdateEnergy());

            // never past the maximum
            energy.TimeStampSec -= 10 * ShGlobal.G.energy_time;
            // Ten recovery times on top of 2 would make 12 with a maximum of 10; the energy is
            // capped at the maximum.
            controller.model.UpdateEnergy();
            Assert.Equal(max, controller.model.Energy);
            Assert.True(energy.IsFull());
            Assert.Equal(0, energy.RemainFullTimeSec());

            // double energy doubles the maximum; bought energy may go over it
            BFStore.IsEnergyDouble = true;
            Assert.Equal(2 * max, energy.MaxNum);
            // The shortfall to the doubled maximum: with max 10, 20 − 10 = 10. After the bought 25
            // it reads 0, not a negative number.
            Assert.Equal(max, energy.ShortNumToFull);
            // Bought energy is added in full: with max 10, 10 + 25 = 35, past the doubled maximum
            // of 20.
            Assert.True(controller.ChangeEnergy(25));
            Assert.Equal(max + 25, controller.model.Energy);
            Assert.Equal(0, energy.ShortNumToFull);
        }

        [Fact]
        public void PurchasesGrantNothingUntilTheStorePays()
        {
            PageInPurchase shop = manager.Show<PageInPurchase>(2);
            int gold = BFWealth.Gold;
            Tap(shop, "shop_gold/shop_up/shop_1");
            // The tap alone grants nothing.
            Assert.Equal(gold, BFWealth.Gold);
            // Paying product 0 grants the first gold pack's amount.
            DoodlePlatform.Pay(0);
            Assert.Equal(gold + PageInPurchase.goldNum[0], BFWealth.Gold);

            LTOfferBean offer = config.shLtOffer.GetLtoBean();
            DialogLTO lto = manager.Show<DialogLTO>();
            gold = BFWealth.Gold;
            Tap(lto, "exlusove_starter_pack_tanchuang/exlusove_starter_pack_button");
            Assert.False(BFProfile.IsOwned(offer.item1));
            Assert.Equal(gold, BFWealth.Gold);
            Assert.True(controller.model.IsLtoOpen());
            // The offer is paid as product 12; only then are both its items owned, its gold added,
            // the offer closed and its dialog hidden.
            DoodlePlatform.Pay(12);
            Assert.True(BFProfile.IsOwned(offer.item1) && BFProfile.IsOwned(offer.item2));
            Assert.Equal(gold + offer.gold, BFWealth.Gold);
            Assert.False(controller.model.IsLtoOpen());
            Assert.False(lto.IsShow);
        }
    }
}
