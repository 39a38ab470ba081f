using System.Linq;
using Xunit;

namespace Tests
{
    public class DataSheetTests : SavedGameTest
    {
        [Fact]
        public void TheSheetsRowsReferOnlyToRowsThatExist()
        {
            SdConfig c = config;
            // the rows the code names
            Assert.NotNull(c.shNations.GetNation("Default"));
            // Slots 0 through 6, both ends included: the store and the daily bonus sheets must
            // each hold a row for all seven.
            for (int slot = 0; slot <= 6; slot++)
            {
                Assert.NotNull(c.store.GetBean(slot));
                Assert.NotNull(c.shDailyBonus.GetBean(slot));
            }
            // every opponent of a level exists, and every skill a fighter uses has its upgrade levels
            foreach (LevelBean level in c.shLevel.ListBean)
                Assert.NotNull(c.shPlayer.GetBean(level.player));
            // A fighter's skills are one comma-separated string; Distinct checks a skill named by
            // several fighters only once.
            foreach (string skill in c.shPlayer.ListBean.SelectMany(p => p.skill.Split(',')).Distinct())
            {
                Assert.NotNull(c.shSkill.GetBean(skill));
                // The top upgrade level must have its row, not just the first.
                Assert.NotNull(c.shUpgrade.GetLevelBean(skill, c.shUpgrade.MaxLevel(skill)));
            }
            foreach (PlayerBean p in c.shPlayer.ListBean)
                Assert.True(p.skill_level <= c.shUpgrade.MaxLevel(p.skill.Split(',')[0]));
            // looks named by the offer, the store and the daily bonus are in the profile sheet
            LTOfferBean lto = c.shLtOffer.GetLtoBean();
            foreach (string id in new[] { lto.item1, lto.item2 }.Concat(c.store.GetBean(1).id.Split(',')))
                Assert.NotNull(c.shProfile.GetBean(id));
            // "silver" and "gold" are left out of the lookup; every other bonus item must be a
            // profile row.
            foreach (string item in c.shDailyBonus.ListBean.SelectMany(b => b.item.Split(',')).Where(i => i != "silver" && i != "gold"))
                Assert.NotNull(c.shProfile.GetBean(item));
            // Tattoos whose id ends in "00" need no row of the tattoo sheet.
            foreach (ProfileBean tattoo in c.shProfile.tattoos.Where(t => !t.id.EndsWith("00")))
                Assert.NotNull(c.shTattoo.GetBean(tattoo.id));
        }
    }
}
