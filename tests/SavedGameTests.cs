/*
 * Exercises the saved-game classes over the fresh fighter that SavedGameTest sets up. The areas
 * covered are defaults, looks, silver spending, skill upgrades, the gold bonus, the store, the
 * daily bonus, achievements, career ranking and training. Each test reads and writes the static
 * BF* classes directly and checks them against the sheets held in config, so counts such as eight
 * looks come from those sheets. Rules that depend on time are driven by moving saved timestamps
 * back, either in PlayerPrefs keys or in the classes' own time fields, rather than by waiting.
 */
using System.Linq;
using Config.JsonConfig;
using Config.Sheet;
using Database;
using Xunit;

namespace Tests
{
    public class SavedGameTests : SavedGameTest
    {
        [Fact]
        public void NewFighterIsSetUpWithDefaultsOnlyOnce()
        {
            // The base constructor already ran NewUser, so the model is no longer new and a second
            // call returns false. The defaults below stay in place.
            Assert.False(model.IsNewUser);
            Assert.False(model.NewUser());
            // The default name contains a space, and the default country resolves to a nation on
            // the sheet.
            Assert.Contains(" ", BFPlayer.playerName);
            Assert.NotNull(config.shNations.GetNation(BFPlayer.country));
            // The default looks give an equipped strength of 100.
            Assert.Equal(100, BFPlayer.EquipStrength());
            Assert.Equal(1000, BFWealth.Silver);
            Assert.Equal(10, BFWealth.Gold);
            Assert.Equal(ShGlobal.G.energy_max, model.Energy);
            // Each of the eight default slots holds a look that the sheet knows and that the
            // fighter both owns and wears. These are the eight ids counted after BFProfile.NewUser
            // below.
            foreach (string id in new[] { BFPlayer.trunck, BFPlayer.glove, BFPlayer.hair, BFPlayer.huzi_up, BFPlayer.huzi_down, BFPlayer.tattoo_arm, BFPlayer.tattoo_back, BFPlayer.tattoo_front })
            {
                Assert.NotNull(config.shProfile.GetBean(id));
                Assert.True(BFProfile.IsOwned(id) && BFProfile.IsEquipped(id));
            }
            Assert.False(BFProfile.IsOwned("Glove_02"));
            PlayerBean me = BFPlayer.ToPlayerBean();
            // Only two skills are unlocked at start. They are sorted because GetUnlockSkill's
            // order is not checked.
            Assert.Equal(new[] { "clinch_1", "ragepunch_1" }, config.shSkill.GetUnlockSkill(me).OrderBy(s => s));
            Assert.All(config.shSkill.upgradableSkills, s => Assert.Equal(1, BFSkill.SkillLevel(s.id)));
            Assert.False(BFTutorial.IsFinished);
            Assert.True(model.IsLtoOpen());
            Assert.True(BFCareer.IsChapterUnlock(1) && !BFCareer.IsChapterUnlock(2));
            Assert.True(BFSetting.ToggleMusic && BFSetting.ToggleSfx);

            // the offer grants its looks once bought
            BFProfile.AddProfile(config.shLtOffer.GetLtoBean().item1);
            // Buying the offer adds Glove_03, which a new fighter, as with Glove_02, does not own.
            Assert.True(BFProfile.IsOwned("Glove_03"));
            // a new look changes the fighter's attributes
            BFPlayer.EquipDecor(config.shProfile.GetBean("Glove_03"));
            // Wearing Glove_03 raises the equipped strength from 100 to 120.
            Assert.Equal(120, BFPlayer.EquipStrength());

            // a new fighter in the same run owns the looks it wears only
            BFProfile.AddProfile("Hair_02");
            // BFProfile.NewUser cuts the owned looks back to the eight worn ones. Hair_02 goes,
            // and the saved comma-separated string holds 8 ids.
            BFProfile.NewUser();
            Assert.False(BFProfile.IsOwned("Hair_02"));
            Assert.Equal(8, BFProfile.OwnedProfile.Split(',').Length);
            // a saved look that the sheet no longer has is passed over at the next start
            BFProfile.OwnedProfile += ",Glove_99";
            // Clearing the in-memory list makes ownership rebuild from the saved string. The id
            // the sheet lacks is skipped, while the worn glove is still owned.
            ForgetOwnedLooks();
            Assert.False(BFProfile.IsOwned("Glove_99"));
            Assert.True(BFProfile.IsOwned(BFPlayer.glove));
        }

        [Fact]
        public void SilverDecidesWhatCanBeBoughtOrUpgraded()
        {
            // 1000 silver: level 2 of each unlocked skill (300) and every silver look up to 1000
            Assert.Equal(config.shSkill.upgradableSkills.Count(BFPlayer.IsSkillUnLock), config.shSkill.NumCanUpgradeSkill());
            Assert.Equal(8, config.shProfile.NumAffordProfileType());
            // At 10 silver nothing can be bought or upgraded, while 300 pays for at least one
            // skill's level 2.
            BFWealth.Silver = 10;
            Assert.Equal(0, config.shSkill.NumCanUpgradeSkill());
            Assert.Equal(0, config.shProfile.NumAffordProfileType());
            BFWealth.Silver = 300;
            Assert.True(config.shSkill.NumCanUpgradeSkill() > 0);

            // upgrading stops at the top level
            for (int i = 0; i < 10; i++) BFSkill.UpgradeSkill("jab");
            // Ten upgrades pass the top, so the level stays at MaxLevel, and there is no next
            // level bean. The top level's harm exceeds level 1's.
            Assert.Equal(config.shUpgrade.MaxLevel("jab"), BFSkill.SkillLevel("jab"));
            Assert.True(BFSkill.IsMaxLevel("jab"));
            Assert.Null(config.shUpgrade.GetNextLevelBean("jab"));
            Assert.True(config.shUpgrade.GetPlayerCurrentLevelBean("jab").harm > config.shUpgrade.GetLevelBean("jab", 1).harm);
        }

        [Fact]
        public void GoldBonusPaysTenADayForTwoWeeks()
        {
            // A fresh bonus object is offered and marked new after NewUser, but claiming before
            // joining pays 0.
            BFBonus199 bonus = new BFBonus199();
            bonus.NewUser();
            Assert.True(bonus.HasNew && bonus.HasEntrance);
            Assert.Equal(0, bonus.ClaimBonus());
            bonus.JoinBonus();
            // Joining makes day one's 10 claimable at once, which leaves 130 of the 140 in
            // fourteen days of 10.
            Assert.Equal(10, bonus.ClaimBonus());
            Assert.Equal(0, bonus.AvailableNum);
            Assert.False(bonus.HasNew);
            Assert.Equal(130, bonus.TotalRemainNum);

            // days missed add up, never past the fourteen days bought
            ShiftDays("KEY_JOIN_TIME_STAMP", "KEY_LAST_CLAIM_TIME_STAMP", 3);
            // Both stamps are moved back three days, so three unclaimed days pay 30, leaving 100.
            Assert.Equal(30, bonus.ClaimBonus());
            Assert.Equal(100, bonus.TotalRemainNum);
            ShiftDays("KEY_JOIN_TIME_STAMP", "KEY_LAST_CLAIM_TIME_STAMP", 20);
            // Twenty more days would come to 200, but only the 100 left is paid. With nothing
            // remaining, the entrance closes.
            Assert.Equal(100, bonus.ClaimBonus());
            Assert.Equal(0, bonus.TotalRemainNum);
            Assert.False(bonus.HasEntrance);
        }

        /// <summary>
        /// The stamps are second counts kept as PlayerPrefs strings, and subtracting days × 86400
        /// moves each back in time. For example, 3 days is 259200 seconds. Both are moved together,
        /// so the gap between joining and the last claim stays the same.
        /// </summary>
        static void ShiftDays(string key1, string key2, int days)
        {
            foreach (string key in new[] { key1, key2 })
                UnityEngine.PlayerPrefs.SetString(key, (long.Parse(UnityEngine.PlayerPrefs.GetString(key)) - days * 86400L).ToString());
        }

        [Fact]
        public void StoreRefreshesItsSlotsFromTheSheetAndSellsEachOnce()
        {
            // A fresh store needs no refresh but shows its red dot.
            Assert.False(BFStore.IsNeedRefresh);
            Assert.True(BFStore.HasReddot);
            // For these slots the sheet lists comma-separated options. The item's number picks the
            // option's index, and that same index must give its price and price type. For example,
            // num "1,5,10" with a number of 5 gives index 1, so the second cost entry is used.
            foreach (int slot in new[] { 2, 3, 5, 6 })
            {
                StoreBean bean = config.store.GetBean(slot);
                BFStore.StoreItem item = BFStore.GetStoreItem(slot);
                int option = bean.num.Split(',').ToList().IndexOf(item.ItemNum.ToString());
                Assert.True(option >= 0);
                Assert.Equal(bean.cost.Split(',')[option], item.Price.ToString());
                Assert.Equal(bean.cost_type.Split(',')[option], item.PriceType.ToString());
            }
            // Slot 1 sells a look taken from the sheet's id list for that slot.
            string hair = BFStore.GetStoreItem(1).ProfileID;
            Assert.Contains(hair, config.store.GetBean(1).id.Split(','));

            // A slot can be bought once; buying the sold slot again returns false.
            Assert.True(BFStore.Buy(2));
            Assert.False(BFStore.Buy(2));

            // after the refresh time the store asks to refresh; a refresh puts sold slots back
            BFStore.LastRefreshTimeSec -= ShGlobal.G.store_refresh_time + 1;
            Assert.True(BFStore.IsNeedRefresh);
            BFStore.Refresh();
            Assert.False(BFStore.IsNeedRefresh);
            Assert.False(BFStore.GetStoreItem(2).IsSold);

            // once every hair on offer is owned, the hair slot is sold out
            foreach (string id in config.store.GetBean(1).id.Split(',')) BFProfile.AddProfile(id);
            // With every listed hair owned, the refresh leaves slot 1 sold out.
            BFStore.Refresh();
            Assert.True(BFStore.GetStoreItem(1).IsSold);
        }

        [Fact]
        public void DailyBonusCountsLoginDaysAndClaims()
        {
            // Noon today in local time as Unix seconds, so that +60 stays within the same day and
            // whole-day steps land on later noons.
            long now = new System.DateTimeOffset(System.DateTime.Today.AddHours(12)).ToUnixTimeSeconds();
            BFDailyBonus.UpdateLoginTime(now);
            Assert.Equal(1, BFDailyBonus.NumConsecutiveLoginDay);
            // A second login a minute later leaves the count at 1 and the day unclaimed.
            BFDailyBonus.UpdateLoginTime(now + 60);
            Assert.Equal(1, BFDailyBonus.NumConsecutiveLoginDay);
            Assert.True(BFDailyBonus.HasUnClaimed());

            // a day off does not reset the count, and it stops at seven
            for (int day = 2; day <= 9; day++) BFDailyBonus.UpdateLoginTime(now + day * 86400L);
            // Eight more logins from day 2, after one skipped day, would bring the count to 9, but
            // it stops at 7.
            Assert.Equal(7, BFDailyBonus.NumConsecutiveLoginDay);
            // Claiming six of the seven slots still leaves one unclaimed.
            for (int slot = 0; slot < 6; slot++) BFDailyBonus.SetIsClaimed(slot, true);
            Assert.True(BFDailyBonus.HasUnClaimed());
            Assert.False(BFDailyBonus.Is7DayAllCalimed());
            BFDailyBonus.SetIsClaimed(6, true);
            // Claiming the seventh slot marks it as claimed and also reports IsFlurry for it.
            Assert.True(BFDailyBonus.IsClaimed(6) && BFDailyBonus.IsFlurry(6));
            Assert.False(BFDailyBonus.HasUnClaimed());
            Assert.True(BFDailyBonus.Is7DayAllCalimed());

            // the seventh day gives two different prizes of its slot
            DailyBonusBean last = config.shDailyBonus.GetBean(6);
            string[] ids = new string[2];
            int[] nums = new int[2];
            // GetBonus fills both arrays through ref for the bean. The two ids must differ and
            // both come from the slot's item list.
            config.shDailyBonus.GetBonus(last, ref ids, ref nums);
            Assert.NotEqual(ids[0], ids[1]);
            Assert.All(ids, id => Assert.Contains(id, last.item.Split(',')));
        }

        [Fact]
        public void AchievementsProgressToTheirGoalAndAreClaimedOnce()
        {
            // A fresh fighter has nothing to claim.
            Assert.False(BFAchievement.HasClaimableAchivement());
            for (int i = 0; i < 6; i++) BFAchievement.AddParmWithType(4, 1);
            // Six steps of type 4 feed achievements 3 and 4. Number 3 stops at 5 and is fulfilled,
            // while number 4 goes on to 6 without being fulfilled, and 3 heads the filtered sorted
            // list.
            Assert.Equal(5, BFAchievement.GetParm(3));
            Assert.Equal(6, BFAchievement.GetParm(4));
            Assert.True(BFAchievement.IsFullfill(3) && !BFAchievement.IsFullfill(4));
            Assert.True(BFAchievement.HasClaimableAchivement());
            Assert.Equal(3, config.shAchievement.GetTypeFilterSortedList()[0].id);

            // Claiming 3 removes it from the list and brings 4 in.
            BFAchievement.SetClaimed(3, true);
            Assert.False(BFAchievement.HasClaimableAchivement());
            // the next goal of the type takes the claimed one's place
            Assert.Contains(config.shAchievement.GetTypeFilterSortedList(), a => a.id == 4);
            Assert.DoesNotContain(config.shAchievement.GetTypeFilterSortedList(), a => a.id == 3);

            // attributes keep their best value; skill upgrades count
            BFPlayer.strength = 140;
            BFPlayer.strength = 120;
            // Writing 120 after 140 leaves 140, so the parameter keeps the best value.
            Assert.Equal(140, BFAchievement.GetParm(5));
            BFPlayer.strength = 400;
            // Writing 400 reads back as 150.
            Assert.Equal(150, BFAchievement.GetParm(5));
            BFSkill.UpgradeSkill("hook");
            BFSkill.UpgradeSkill("hook");
            // Two upgrades of one skill count 2 on parameter 10.
            Assert.Equal(2, BFAchievement.GetParm(10));
        }

        [Fact]
        public void CareerRecordsRankTheLeaderboardAndOpenTheNextChapter()
        {
            // The leaderboard has one row per career level plus the player's row, and the player
            // starts first.
            Assert.Equal(config.shLevel.CareerLevelCount(1) + 1, BFCareer.GetRank(1).Count);
            Assert.Equal(1, BFCareer.GetPlayerRank(1));
            // The chapter's first enemy is "p01", and BFCareer knows its name.
            Assert.Equal("p01", config.shLevel.GetCurrentLevelBean(1).player);
            Assert.False(string.IsNullOrEmpty(BFCareer.GetPlayerBean("p01").name));

            // a loss puts the fighter behind the winner; a won rematch is ahead again
            BFCareer.RecordResult(1, new BattleBean { player_1 = BFPlayer.PlayerUID, player_2 = "p01", result = 2 });
            // Result 2 counts as a loss for player_1, so p01 moves to the top and the player drops
            // to second.
            Assert.Equal(2, BFCareer.GetPlayerRank(1));
            Assert.Equal("p01", BFCareer.GetRank(1)[0].uid);
            // RevertRank restores the previous ranking, putting the player first again.
            BFCareer.RevertRank(1);
            Assert.Equal(1, BFCareer.GetPlayerRank(1));

            // Each level records a win over its enemy, simulates the other fighters' results and
            // then moves the level on.
            for (int i = 0; i < config.shLevel.CareerLevelCount(1); i++)
            {
                string enemy = config.shLevel.GetCurrentLevelBean(1).player;
                BFCareer.RecordResult(1, new BattleBean { player_1 = BFPlayer.PlayerUID, player_2 = enemy, result = 1 });
                BFCareer.SimulateOtherRecord(1, BFPlayer.PlayerUID, enemy);
                BFCareer.ForwardLevel(1);
            }
            // After the whole season the player leads with 12 points and the index is back at the
            // first level. The chapter is passed, chapter 2 unlocks and a reward waits.
            Assert.Equal(1, BFCareer.GetPlayerRank(1));
            Assert.Equal(12, BFCareer.GetRank(1)[0].pts);
            Assert.True(BFCareer.IsFirstLevel(1));
            Assert.True(BFCareer.IsChapterPass(1) && BFCareer.IsChapterUnlock(2));
            Assert.True(BFCareer.HasChapterReward(1));
            BFCareer.ClearRank(1);
            // ClearRank sets every row's points to 0.
            Assert.All(BFCareer.GetRank(1), r => Assert.Equal(0, r.pts));
        }

        [Fact]
        public void TrainingRaisesAttributesByLevelAndFreeTrainingComesBack()
        {
            int point1 = config.shAttribute.GetBean(1).point;
            // The next strength is the base 100 plus level 1's point, and upgrading writes exactly
            // that and moves to level 2.
            Assert.Equal(100 + point1, BFTrain.NextStrength);
            BFTrain.UpgradeStrength();
            Assert.Equal(100 + point1, BFPlayer.strength);
            Assert.Equal(2, BFTrain.StrengthLevel);
            for (int i = 0; i < 20; i++) BFTrain.UpgradeSpeed();
            // Twenty upgrades stop at maxLevel + 1, where speed is the base plus every level's
            // point. Next then equals the current value.
            Assert.Equal(ShAttribute.maxLevel + 1, BFTrain.SpeedLevel);
            Assert.Equal(100 + config.shAttribute.ListBean.Sum(a => a.point), BFPlayer.speed);
            Assert.Equal(BFPlayer.EquipSpeed(), BFTrain.NextSpeed);
            // The price icon at maxLevel is the gems icon.
            Assert.Equal("gems_icon", config.shAttribute.GetMoneyIcon(ShAttribute.maxLevel));
            BFPlayer.health = 900;
            // Setting health to 900 stores MaxOriginAttr instead.
            Assert.Equal(BFPlayer.MaxOriginAttr, BFPlayer.health);

            // three free sessions; each comes back after gym_free seconds
            BFTrain train = model.bfTrain;
            // There are three free sessions and no wait while any are left.
            Assert.Equal(3, train.NumFreeTrain());
            Assert.Equal(0, train.HasTrainNumRemainSec());
            // Each RecoveryData can give up one session. A second take from an empty one returns
            // false.
            foreach (RecoveryData t in train.trains) Assert.True(t.ChangeRemainNum(-1));
            Assert.False(train.trains[0].ChangeRemainNum(-1));
            Assert.Equal(0, train.NumFreeTrain());
            // With all three used, the wait is just under gym_free, allowing 5 for time spent
            // since.
            Assert.InRange(train.HasTrainNumRemainSec(), ShGlobal.G.gym_free - 5, ShGlobal.G.gym_free);
            train.trains[1].TimeStampSec -= ShGlobal.G.gym_free;
            train.Update();
            // Moving one stamp back by gym_free and calling Update restores that session alone.
            Assert.Equal(1, train.NumFreeTrain());
            Assert.Equal(1, train.trains[1].RemainNum);
        }
    }
}
