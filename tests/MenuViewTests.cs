/*
 * Checks what the menu's pages show: the shop's pack amounts and prices, a locked skill's unlock
 * conditions, the daily bonus days and the gym's boxing game. Pages come from the manager PageTest
 * provides and taps go through its Tap. The boxing game is run frame by frame through EngineLoop
 * until it ends.
 */
using Game;
using jalriNor.Unity;
using UI.DALMEDOR;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuViewTests : PageTest
    {
        [Fact]
        public void ShopShowsEachPacksAmountAndPrice()
        {
            // Both tabs' labels are read, whichever tab the argument 1 opens.
            PageInPurchase shop = manager.Show<PageInPurchase>(1);
            for (int i = 0; i < 6; i++)
            {
                // Packs 1 to 3 sit in shop_up and 4 to 6 in shop_down, numbered on: i = 3 gives
                // shop_down/shop_4.
                string pack = (i < 3 ? "shop_up/shop_" : "shop_down/shop_") + (i + 1);
                Assert.Equal(PageInPurchase.goldNum[i].ToString(), shop.panelTrans.FindComponent<UILabel>("shop_gold/" + pack + "/shop_num").text);
                Assert.Equal(PageInPurchase.silverNum[i].ToString(), shop.panelTrans.FindComponent<UILabel>("shop_coin/" + pack + "/shop_num").text);
                // dollarNum holds twelve prices here: 0 to 5 for the gold packs and 6 to 11 for
                // the coin packs, each shown after a $.
                Assert.Equal("$" + PageInPurchase.dollarNum[i], shop.panelTrans.FindComponent<UILabel>("shop_gold/" + pack + "/shop_price").text);
                Assert.Equal("$" + PageInPurchase.dollarNum[i + 6], shop.panelTrans.FindComponent<UILabel>("shop_coin/" + pack + "/shop_price").text);
            }
        }

        [Fact]
        public void ALockedSkillShowsItsOwnUnlockConditionsOnly()
        {
            EnterMenu();
            PageSkill page = manager.Show<PageSkill>();
            // Table/08 is a skill with both a strength and a stamina condition.
            Tap(page, "skill_down/Scroll View/Table/08");
            Assert.Equal("SPINNING BACKFIST", page.panelTrans.FindComponent<UILabel>("skill_detail/board_desc/skill_title").text);
            Assert.Equal("STRENGTH>150", page.panelTrans.FindComponent<UILabel>("skill_detail/skill_unlock/skill_power").text);
            Assert.Equal("STAMINA>150", page.panelTrans.FindComponent<UILabel>("skill_detail/skill_unlock/skill_speed").text);
            // Then a skill with only a strength condition: its stamina label must be emptied, not
            // left showing the previous skill's text.
            Tap(page, "skill_down/Scroll View/Table/04");
            Assert.Equal("UPPERCUT", page.panelTrans.FindComponent<UILabel>("skill_detail/board_desc/skill_title").text);
            Assert.Equal("STRENGTH>110", page.panelTrans.FindComponent<UILabel>("skill_detail/skill_unlock/skill_power").text);
            Assert.Equal("", page.panelTrans.FindComponent<UILabel>("skill_detail/skill_unlock/skill_speed").text);
        }

        [Fact]
        public void DailyBonusSlotsShowTheirDays()
        {
            DialogDailyBonus daily = manager.Show<DialogDailyBonus>();
            // Days 1 to 7, each in its own daily_dayN slot.
            for (int i = 1; i <= 7; i++)
                Assert.Equal("DAY " + i, daily.panelTrans.FindComponent<UILabel>("daily_day" + i + "/daily_day").text);
        }

        [Fact]
        public void TheGymsBoxingGameGoesOnWhileItsLastItemFallsAndEachHitShakesTheSandbagAndTheModelPunches()
        {
            EnterMenu();
            manager.Show<PageTrain>();
            // Opens the boxing game from the gym's training slot.
            Tap(manager.GetPage<PageTrain>(), "gyplay_dailytraining/gyplay_training2/gyplay_training1/gyplay_skillSlot2");
            PageSmallGame page = manager.GetPage<PageSmallGame>();
            Assert.True(RunUntil(() => page.isGameBegin, 10));
            UILabel score = page.panelTrans.FindComponent<UILabel>("gyplay1_detail/lb_score");
            UILabel qte = page.panelTrans.FindComponent<UILabel>("gyplay1_detail/lb_qte_num");
            // the first game of a start shows its own total from its start
            Assert.Equal("0/" + Config.Sheet.ShGym.G.boxing_number * 2, score.text);
            Animator model = MainPageContext.Instance.uiPlayerModel.skillAnimator.animatorController.mAnimator;
            string last = score.text;
            int hits = 0;
            bool lastItem = false;
            // At most 900 frames while the game is on, tapping both halves of the screen every
            // third frame.
            for (int i = 0; i < 900 && page.isGameBegin; i++)
            {
                if (i % 3 == 0)
                {
                    Tap(page, "gyplay1_gy2/left_screen");
                    Tap(page, "gyplay1_gy2/right_screen");
                }
                // A change of the score text counts as one hit; at that moment the model must be
                // in one of the three punches and the sandbag's particles playing.
                if (score.text != last)
                {
                    last = score.text;
                    hits++;
                    AnimatorStateInfo state = model.GetCurrentAnimatorStateInfo(0);
                    Assert.True(state.IsName("attack_jab_left") || state.IsName("attack_hook_left") || state.IsName("attack_hook_right"));
                    Assert.True(OutCameraManager.Instance.particleSandbag.isPlaying);
                }
                // the game is still on (the loop's condition) while its last item falls
                if (qte.text == "10/10") lastItem = true;
                EngineLoop.Frame();
            }
            // The last item showed while the game was still on, more than three hits landed and no
            // errors were logged.
            Assert.True(lastItem);
            Assert.True(hits > 3);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
