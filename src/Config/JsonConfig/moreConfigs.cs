/*
 * Sheets for nations, players, quick-play rewards, store slots and tattoos, each choosing its
 * lookup key through Equals. ShPlayer combines its rows with the nation and profile sheets on
 * SdConfig.Instance to choose a quick-play opponent and to randomize a player's stats and
 * appearance. ShQuickPlayReward turns its rank-sorted rows, closed by a sentinel, into rank bands
 * that map a rank to a silver amount. ShTattoo matches names without regard to case.
 */
using Config.Sheet;

namespace Config.JsonConfig
{
    public class ShNations : AbsExcelSheet<NationBean, int>
    {
        protected override bool Equals (NationBean bean, int key)
        {
            return bean.id == key;
        }

        public ShNations (string fileName) : base (fileName)
        {
            listBean.Sort ((NationBean a, NationBean b) => {
                return a.id - b.id;
            });
        }

        /// <summary>
        /// Linear search returning the first row with this exact name, or null if none matches.
        /// </summary>
        public NationBean GetNation(string name){
            for (int i = 0; i < listBean.Count; i++) {
                NationBean bean = listBean [i];
                if(bean.name == name)
                    return bean;
            }
            return null;
        }
    }
}
namespace Config.sheet
{
    using Config.Sheet;
    using jalriNor.Unity;
    using UnityEngine;
    using System.Collections.Generic;
    using player.Util;

    public class ShPlayer : AbsExcelSheet<PlayerBean, string>
    {
        protected override bool Equals (PlayerBean bean, string key)
        {
            return bean.uid == key;
        }

        public ShPlayer (string fileName) : base (fileName)
        {

        }

        /// <summary>
        /// Picks the row whose rank is closest to the given player's rank by absolute difference
        /// and returns a new PlayerBean filled from that row by ReflectionHelper.CopyFieldsValue;
        /// List.Sort is unstable, so among equal gaps any row may win, and an empty sheet makes the
        /// [0] access throw.
        /// </summary>
        public PlayerBean RandomPickQuickPlayEnemy (PlayerBean playerBean)
        {
            int playerRank = Database.GameDataHelper.GetRankOfPlayer (playerBean);
            List<RankGap> playerRankDiff = new List<RankGap> ();
            for (int i = 0; i < listBean.Count; i++) {
                PlayerBean bean = listBean [i];
                playerRankDiff.Add (new RankGap (Mathf.Abs (Database.GameDataHelper.GetRankOfPlayer (bean) - playerRank), bean));
            }

            playerRankDiff.Sort ((RankGap a, RankGap b) => {
                return a.gap - b.gap;
            });

            PlayerBean ret = new PlayerBean ();
            ReflectionHelper.CopyFieldsValue (playerRankDiff [0].bean, ret);
            return ret;
        }

        private class RankGap
        {
            public int gap;
            public PlayerBean bean;

            public RankGap (int gap, PlayerBean bean)
            {
                this.gap = gap;
                this.bean = bean;
            }
        }

        /// <summary>
        /// Assigns a random name and nation, scales each stat by its own random factor between
        /// floatMin and floatMax and truncates toward zero, so strength 100 with factor 0.85 gives
        /// 85; it returns the same bean it was given.
        /// </summary>
        public static PlayerBean RandomValues (ref PlayerBean bean, int strength, int speed, int stamina, int health, float floatMin, float floatMax)
        {
            bean.name = SdConfig.Instance.randomName.GetName ();
            bean.nation = SdConfig.Instance.shNations.GetRandomBean ().name;

            bean.strength = (int)(strength * Random.Range (floatMin, floatMax));
            bean.speed = (int)(speed * Random.Range (floatMin, floatMax));
            bean.stamina = (int)(stamina * Random.Range (floatMin, floatMax));
            bean.health = (int)(health * Random.Range (floatMin, floatMax));
            // Runs after the nation is assigned because RandomApperance looks the nation up by
            // bean.nation.
            RandomApperance (bean);

            return bean;
        }

        public PlayerBean GetFullRandomPlayer ()
        {
            // Fetches the player from BFCareer by the uid of a random row, then re-rolls its
            // appearance on that returned object.
            PlayerBean randomPlayer = Database.BFCareer.GetPlayerBean (GetRandomBean ().uid);
            RandomApperance (randomPlayer);
            return randomPlayer;
        }

        public static void RandomApperance (PlayerBean bean)
        {
            Database.ShProfile shProfile = SdConfig.Instance.shProfile;
            bean.trunks = shProfile.GetRandomTrunk ();
            bean.hair = shProfile.GetRandomHair ();
            bean.glove = shProfile.GetRandomGlove ();
            bean.huzi_up = shProfile.GetRandomHuziUp ();
            bean.huzi_down = shProfile.GetRandomHuziDown ();
            bean.tattoo_front = shProfile.GetRandomTattooFront ();
            bean.tattoo_back = shProfile.GetRandomTattooBack ();
            bean.tattoo_shoubi = shProfile.GetRandomTattooArm ();

            // The integer overload of Random.Range excludes its max, so hair_color ranges over 0
            // to 3.
            bean.hair_color = Random.Range (0, 4);

            // bean.nation must name a row in shNations, since the result is dereferenced right
            // away.
            NationBean nation = SdConfig.Instance.shNations.GetNation (bean.nation);
            //有黑人的国家
            if (nation.color == 1) {
                // Any of 0 to 4.
                bean.skin_color = Random.Range (0, 5);
            } 
            //没有黑人的国家
            else {
                // One of the four values in noBlackColor, each equally likely.
                bean.skin_color = noBlackColor [Random.Range(0, noBlackColor.Length)];
            }
        }

        private static int[] noBlackColor = new int[]{0,2,3,4};
    }
}
namespace Config.JsonConfig
{
    public class ShQuickPlayReward : AbsExcelSheet<AwardBean, int>
    {
        public ShQuickPlayReward (string fileName) : base (fileName)
        {
            // Ascending rank order is required for the band scan in getReward.
            listBean.Sort ((AwardBean a, AwardBean b) => {
                return a.rank - b.rank;
            });

            // The int.MaxValue sentinel gives the last real row an upper bound, so every real row
            // starts a band that ends at the next row's rank.
            AwardBean sentinel = new AwardBean ();
            sentinel.rank = int.MaxValue;
            listBean.Add (sentinel);
        }

        /// <summary>
        /// Returns the silver of the band holding rank; with rows at ranks 1 and 10 paying 500 and
        /// 200, rank 5 gets 500, rank 50 gets 200 and rank 0 falls through to 100.
        /// </summary>
        public int getReward (int rank)
        {
            for (int i = 0; i < listBean.Count - 1; i++) {
                AwardBean curBean = listBean [i];
                AwardBean nextBean = listBean [i + 1];
                if (rank >= curBean.rank && rank < nextBean.rank) {
                    return curBean.silver;
                }
            }
            return 100;
        }

        protected override bool Equals (AwardBean bean, int key)
        {
            return bean.rank == key;
        }
    }
}
namespace Config.JsonConfig
{
    public class ShStore : AbsExcelSheet<StoreBean, int>
    {
        public ShStore (string fileName) : base (fileName)
        {

        }

        protected override bool Equals (StoreBean bean, int key)
        {
            // Store rows are keyed by slot.
            return bean.slot == key;
        }
    }
}
namespace Config.AnimConfig
{
    public class TattooBean
    {
        public string name;
        public float tilingX;
        public float tilingY;
        public float offsetX;
        public float offsetY;
    }

    public class ShTattoo : AbsExcelSheet<TattooBean, string>
    {
        public ShTattoo (string fileName) : base (fileName)
        {
        }

        protected override bool Equals (TattooBean bean, string key)
        {
            // Both sides are lowercased, so "Rose" matches "rose".
            return bean.name.ToLower () == key.ToLower ();
        }
    }
}
