/*
 * Builds lookup views over the rows that AbsExcelSheet loads for achievements, attributes,
 * chapters, animation intervals and levels. Each constructor passes the file name to the base,
 * then sorts or groups the loaded listBean into extra structures: type buckets, a fight-night
 * list, a name-to-range cache and chapter buckets. Each Equals override picks the field the base
 * compares against a key in lookups such as GetBean. Achievement filtering and ordering also read
 * claimed and fulfilled state from Database.BFAchievement, so their results depend on the player's
 * stored progress at call time.
 */
using Config.Sheet;
using System.Collections.Generic;
using UnityEngine;

namespace Config.JsonConfig
{
    public class ShAchievement : AbsExcelSheet<AchievementBean, int>
    {
        public List<AchievementBean> list {
            get { return listBean; }
        }

        /// <summary>
        /// Achievements grouped by type, filled once in the constructor; because listBean is sorted
        /// by id first, each bucket is in ascending id order.
        /// </summary>
        public Dictionary<int, List<AchievementBean>> achiveByType = new Dictionary<int, List<AchievementBean>> ();

        public ShAchievement (string fileName) : base (fileName)
        {
            // Sorting before bucketing is what keeps every per-type list ordered by id.
            listBean.Sort ((AchievementBean a, AchievementBean b) => {
                return a.id - b.id;
            });

            for (int i = 0; i < list.Count; i++) {
                AchievementBean achive = list [i];
                List<AchievementBean> typeList;
                // TryGetValue leaves typeList null for a type not seen yet, which triggers
                // creating and registering its bucket.
                achiveByType.TryGetValue (achive.type, out typeList);
                if (typeList == null) {
                    typeList = new List<AchievementBean> ();
                    achiveByType [achive.type] = typeList;
                }
                typeList.Add (achive);
            }
        }

        /// <summary>
        /// For each type from 1 up to the highest type present, takes the first unclaimed
        /// achievement in id order, so a fully claimed type adds nothing and types below 1 are
        /// never visited; for example ids 10 and 11 of type 1 plus id 20 of type 2, with 10
        /// claimed, give [11, 20] before SortList runs.
        /// </summary>
        public List<AchievementBean> GetTypeFilterSortedList ()
        {
            // Starting at 1 means an empty sheet or one holding only lower types still scans type
            // 1 and returns an empty list.
            int maxType = 1;
            for(int i = 0; i < list.Count; i++) {
                if (list [i].type > maxType) {
                    maxType = list [i].type;
                }
            }

            List<AchievementBean> filtList = new List<AchievementBean>();

            for (int i = 1; i <= maxType; i++) {
                for (int j = 0; j < list.Count; j++) {
                    AchievementBean bean = list [j];
                    if (bean.type == i && !Database.BFAchievement.IsClaimed (bean.id)) {
                        filtList.Add (bean);
                        // Breaking after the first match keeps at most one entry per type.
                        break;
                    }
                }
            }

            return SortList (filtList);
        }

        /// <summary>
        /// Sorts the given list in place and returns that same list: unclaimed fulfilled entries
        /// first, then unclaimed unfulfilled, then claimed, with ascending id inside each group;
        /// for example claimed 3, fulfilled 7 and plain 5 end up as 7, 5, 3.
        /// </summary>
        public List<AchievementBean> SortList (List<AchievementBean> list)
        {
            list.Sort ((AchievementBean a, AchievementBean b) => {

                if (Database.BFAchievement.IsClaimed (a.id) && Database.BFAchievement.IsClaimed (b.id)) {
                    return a.id - b.id;
                }
                if (Database.BFAchievement.IsClaimed (a.id)) {
                    return 1;
                }
                if (Database.BFAchievement.IsClaimed (b.id)) {
                    return -1;
                }
                if (Database.BFAchievement.IsFullfill (a.id) && Database.BFAchievement.IsFullfill (b.id)) {
                    return a.id - b.id;
                }
                if (Database.BFAchievement.IsFullfill (a.id)) {
                    return -1;
                }
                if (Database.BFAchievement.IsFullfill (b.id)) {
                    return 1;
                }

                return a.id - b.id;
            });

            return list;
        }

        /// <summary>
        /// Base lookups by key match on id.
        /// </summary>
        protected override bool Equals (AchievementBean bean, int key)
        {
            return bean.id == key;
        }
    }
}
namespace Config.JsonConfig
{
    public class ShAttribute : AbsExcelSheet<AttributesBean, int>
    {
        /// <summary>
        /// Static, so every constructed ShAttribute overwrites these shared values.
        /// </summary>
        public static int maxLevel;
        public static int maxAttr;

        /// <summary>
        /// Returns the count field of the row for this level key, or 0 when no row matches.
        /// </summary>
        public int GetCost(int level){
            AttributesBean bean = GetBean (level);
            if(bean == null)
                return 0;

            return bean.count;
        }

        /// <summary>
        /// A missing row and the "silver" type both map to the bucks icon; every other type maps to
        /// the gems icon.
        /// </summary>
        public string GetMoneyIcon(int level){
            AttributesBean bean = GetBean (level);
            if(bean == null)
                return "bucks_icon";

            if(bean.type == "silver")
                return "bucks_icon";
            
            return "gems_icon";
        }

        public ShAttribute (string fileName) : base (fileName)
        {
            // maxLevel is the number of loaded rows, not the largest id.
            maxLevel = this.listBean.Count;
            maxAttr = 900;
        }

        protected override bool Equals (AttributesBean bean, int key)
        {
            return bean.id == key;
        }
    }
}
namespace Config.JsonConfig
{
    public class ShChapter : AbsExcelSheet<ChapterBean, int>
    {
        /// <summary>
        /// Only FightNight chapters, sorted by chapter number so a position in this list serves as
        /// that chapter's index.
        /// </summary>
        private List<ChapterBean> fightNights = new List<ChapterBean> ();

        public ShChapter (string fileName) : base (fileName)
        {
            for (int i = 0; i < ListBean.Count; i++) {
                ChapterBean bean = listBean [i];
                if (bean.type == (int)ChapterType.FightNight) {
                    fightNights.Add (bean);
                }
            }

            fightNights.Sort ((ChapterBean a, ChapterBean b) => {
                return a.chapter - b.chapter;
            });
        }

        /// <summary>
        /// Returns the chapter's position among fight nights, or Count for an unknown chapter; with
        /// fight nights at chapters 3 and 7, chapter 7 gives 1 and chapter 5 gives 2.
        /// </summary>
        public int GetFightNightIndex(int chapter){
            for (int i = 0; i < fightNights.Count; i++) {
                if(fightNights[i].chapter == chapter)
                    return i;
            }
            return fightNights.Count;
        }

        /// <summary>
        /// Keyed by chapter number rather than id.
        /// </summary>
        protected override bool Equals (ChapterBean bean, int key)
        {
            return bean.chapter == key;
        }

        public int ChapterNum ()
        {
            return Count ();
        }
    }
}
namespace Config.AnimConfig
{
    public class ShInterval : AbsExcelSheet<IntervalBean, string>
    {
        /// <summary>
        /// Set by the most recently constructed ShInterval; G stays null until one is built.
        /// </summary>
        private static ShInterval _g;
        public static ShInterval G {
            get { return _g; }
        }
        private Dictionary<string, Vector2> cache = new Dictionary<string, Vector2> ();

        public ShInterval (string fileName) : base (fileName)
        {
            _g = this;
            for (int i = 0; i < listBean.Count; i++) {
                IntervalBean bean = listBean [i];
                // A later row with the same name overwrites the earlier range.
                cache [bean.name] = new Vector2 ((float)bean.min, (float)bean.max);
            }
        }

        protected override bool Equals (IntervalBean bean, string key)
        {
            return bean.name == key;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a name with no row.
        /// </summary>
        public Vector2 GetRange (string name)
        {
            return cache [name];
        }
    }
}
namespace Config.JsonConfig
{
    public class ShLevel : AbsExcelSheet<LevelBean, int>
    {
        /// <summary>
        /// Levels grouped by chapter, each list sorted by ascending id in the constructor.
        /// </summary>
        private Dictionary<int,List<LevelBean>> chapters = new Dictionary<int,List<LevelBean>> ();

        /// <summary>
        /// Counts distinct chapters, not levels.
        /// </summary>
        public int chapterCount {
            get{ return chapters.Count; }
        }

        public ShLevel (string fileName) : base (fileName)
        {
            for (int i = 0; i < listBean.Count; i++) {
                LevelBean bean = listBean [i];

                List<LevelBean> chList;
                chapters.TryGetValue (bean.chapter, out chList);
                if (chList == null) {
                    chList = new List<LevelBean> ();
                    chapters.Add (bean.chapter, chList);
                }
                chList.Add (bean);
            }

            foreach (KeyValuePair<int,List<LevelBean>> entry in chapters) {
                entry.Value.Sort ((LevelBean lhs, LevelBean rhs) => {
                    return lhs.id - rhs.id;
                });
            }
        }

        protected override bool Equals (LevelBean bean, int key)
        {
            return bean.id == key;
        }

        /// <summary>
        /// idx is a position within the chapter's id-sorted list; an unknown chapter or an
        /// out-of-range idx throws.
        /// </summary>
        public LevelBean GetLevelBean (int chapterID, int idx)
        {
            return chapters [chapterID] [idx];
        }

        public List<LevelBean> GetCareerList (int chapterID)
        {
            return chapters [chapterID];
        }

        public LevelBean GetCurrentLevelBean (int chapterID)
        {
            // The position comes from the player's career progress for that chapter.
            return GetLevelBean (chapterID, Database.BFCareer.GetChapterCurIdx (chapterID));
        }

        public int CareerLevelCount (int chapterID)
        {
            return chapters [chapterID].Count;
        }
    }
}
