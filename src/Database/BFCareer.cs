/*
 * Persists career progress in PlayerPrefs: unlock, pass, reward and current level index for each
 * chapter. It also keeps one in-memory leaderboard per chapter, whose records read and write their
 * win and loss counts straight to PlayerPrefs. InitLeaderBoards builds the lists once from level
 * config, with the user's record appended after the opponents. RecordResult and
 * SimulateOtherRecord add results, GetRank sorts a list in place by points, and ForwardLevel uses
 * that rank on a chapter's last level to grant rewards, passes and unlocks. RevertRank and
 * RevertLevelIdx undo the latest changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Database
{
    public class BFCareer
    {
        /// <summary>
        /// A leaderboard row. win and lose are read from PlayerPrefs on each access; the private
        /// fields hold only the last snapshot, used by Revert.
        /// </summary>
        public class Record
        {
            public string keyId;
            private PlayerBean mPlayerBean;
            public int rankId;
            public bool isPlayer;
            public string uid;

            private int lastWin;
            private int lastLose;


            public Record(string keyId, int rankId, string uid, bool isPlayer, PlayerBean bean = null)
            {
                this.keyId = keyId;
                this.rankId = rankId;
                this.uid = uid;
                this.isPlayer = isPlayer;
                this.mPlayerBean = bean;
                // Snapshots the stored values at construction, so Revert works even before any
                // write.
                CachedRecord();
            }

            public PlayerBean playerBean
            {
                get
                {
                    // Opponent profiles are loaded lazily from the JSON saved under their uid; the
                    // user's record is given its bean up front.
                    if (this.mPlayerBean == null)
                    {
                        this.mPlayerBean = GetPlayerBean(uid);
                    }
                    return this.mPlayerBean;
                }
            }

            public int win
            {
                get { return PlayerPrefs.GetInt(keyId + "w"); }
                set
                {
                    // Every write to win or lose first snapshots both current values. Revert
                    // therefore restores the state from just before the most recent write to
                    // either field.
                    CachedRecord();
                    PlayerPrefs.SetInt(keyId + "w", value);
                }
            }

            public int lose
            {
                get { return PlayerPrefs.GetInt(keyId + "l"); }
                set
                {
                    CachedRecord();
                    PlayerPrefs.SetInt(keyId + "l", value);
                }
            }

            public void CachedRecord()
            {
                lastWin = win;
                lastLose = lose;
            }

            public int pts
            {
                // Three points per win, and losses subtract nothing; for example, 4 wins and 2
                // losses give 12.
                get { return win * 3; }
            }

            public void NewUser()
            {
                win = lose = 0;
            }

            public void Revert()
            {
                // Writes PlayerPrefs directly rather than through the setters, so the snapshot is
                // not overwritten while restoring.
                PlayerPrefs.SetInt(keyId + "w", lastWin);
                PlayerPrefs.SetInt(keyId + "l", lastLose);
            }
        }


        /// <summary>
        /// Keyed by chapter number starting at 1. Being static, it is filled at most once per run.
        /// </summary>
        private static Dictionary<int, List<Record>> rankRecords = new Dictionary<int, List<Record>>();

        private const string CUR_CHAPTER_IDX = "CUR_CHAPTER_IDX";


        #region PlayerPrefs

        public static bool HasChapterReward(int chapterID)
        {
            int reward = PlayerPrefs.GetInt(string.Format("chreward{0}", chapterID));
            return reward != 0;
        }

        public static void SetChapterReward(int chapterID, bool value)
        {
            PlayerPrefs.SetInt(string.Format("chreward{0}", chapterID), value ? 1 : 0);
        }

        public static bool IsChapterPass(int chapterID)
        {
            int pass = PlayerPrefs.GetInt(string.Format("chpass{0}", chapterID));
            return pass != 0;
        }

        public static void SetChapterPass(int chapterID,
            bool pass)
        {
            PlayerPrefs.SetInt(string.Format("chpass{0}", chapterID), pass ? 1 : 0);
        }

        /// <summary>
        /// 是否解锁章节
        /// </summary>
        public static bool IsChapterUnlock(int chapterID)
        {
            return PlayerPrefs.GetInt("IsChapterUnlock" + chapterID) != 0;
        }

        public static void SetChapterUnlock(int chapterID,
            bool isUnlock)
        {
            PlayerPrefs.SetInt("IsChapterUnlock" + chapterID, isUnlock ? 1 : 0);
        }

        public static int GetChapterCurIdx(int chapter)
        {
            return PlayerPrefs.GetInt(CUR_CHAPTER_IDX + chapter, 0);
        }

        public static void SetChapterCurIdx(int chapter,
            int idx)
        {
            PlayerPrefs.SetInt(CUR_CHAPTER_IDX + chapter, idx);
        }

        #endregion

        #region Rank

        public static void NewUser()
        {
            // Built first so that ClearRank finds the lists; ClearRank silently skips chapters
            // that are missing.
            InitLeaderBoards();

            int n = SdConfig.Instance.shLevel.chapterCount;
            for (int i = 1; i <= n; i++)
            {
                PlayerPrefs.SetInt("KEY_IS_CHAPTER_NEW" + i, 0);
                SetChapterUnlock(i, false);
                SetChapterPass(i, false);
                SetChapterReward(i, false);
                ClearRank(i);

                SetChapterCurIdx(i, 0);
            }

            // After the reset, IsNew reports true for every chapter except 1, and only chapter 1
            // is unlocked.
            SetChapterUnlock(1, true);
            PlayerPrefs.SetInt("KEY_IS_CHAPTER_NEW1", 1);
            SaveCareerPlayer();
        }

        private static void SaveCareerPlayer()
        {
            // Each configured opponent gets a random name not yet used in this pass (drawing again
            // on a repeat), plus a random nation and appearance. The mutated bean is then saved as
            // JSON under its uid.
            List<PlayerBean> playerBeans = SdConfig.Instance.shPlayer.ListBean;
            HashSet<string> hashset = new HashSet<string>();
            foreach (PlayerBean bean in playerBeans)
            {
                while (true)
                {//保证不同
                    bean.name = SdConfig.Instance.randomName.GetName();
                    if (!hashset.Contains(bean.name))
                    {
                        hashset.Add(bean.name);
                        break;
                    }
                }

                bean.nation = SdConfig.Instance.shNations.GetRandomBean().name;

                Config.sheet.ShPlayer.RandomApperance(bean);

                PlayerPrefs.SetString(bean.uid, GameDataHelper.toJson(bean));
            }

            PlayerPrefs.Save();
        }

        public static PlayerBean GetPlayerBean(string uid)
        {
            string json = PlayerPrefs.GetString(uid);
            // Reads back the JSON written by SaveCareerPlayer.
            return LitJson.JsonMapper.ToObject<PlayerBean>(json);
        }

        public static void InitLeaderBoards()
        {
            // Built once per run; later calls, including from NewUser, change nothing.
            if (rankRecords.Count != 0)
                return;

            int n = SdConfig.Instance.shLevel.chapterCount;
            for (int i = 1; i <= n; i++)
            {
                var lst = new List<Record>();
                InitPlayerCareerRecord(lst, SdConfig.Instance.shLevel.GetCareerList(i),
                    "ch" + i);
                rankRecords.Add(i, lst);
            }
        }

        private static void InitPlayerCareerRecord(List<Record> records, List<LevelBean> chapter,
            string key)
        {
            records.Clear();

            for (int i = 0; i < chapter.Count; ++i)
            {
                // Opponents get keys made of the chapter key plus their index, and a rankId equal
                // to that index. Example: chapter 2 with 5 levels gives "ch20" to "ch24" for
                // opponents and "ch25" for the user.
                Record record = new Record(key + i, i, chapter[i].player, false);
                records.Add(record);
            }

            Record playerRecord = new Record(key + chapter.Count, chapter.Count,
                "playerUID_playerUID", true, BFPlayer.ToPlayerBean());
            records.Add(playerRecord);
        }

        public static void ClearRank(int chapter)
        {
            if (!rankRecords.ContainsKey(chapter))
                return;
            List<Record> lst = rankRecords[chapter];

            for (int i = 0; i < lst.Count; ++i)
            {
                lst[i].NewUser();
            }
        }


        public static void RevertRank(int chapter)
        {
            if (!rankRecords.ContainsKey(chapter))
                return;
            List<Record> lst = rankRecords[chapter];

            for (int i = 0; i < lst.Count; ++i)
            {
                lst[i].Revert();
            }
        }

        public static bool IsNew(int chapterID)
        {
            return PlayerPrefs.GetInt("KEY_IS_CHAPTER_NEW" + chapterID) == 0;
        }

        public static bool IsFirstLevel(int chapterID)
        {
            return GetChapterCurIdx(chapterID) == 0;
        }

        public static bool IsLastLevel(int chapterID)
        {
            int count = GetChapterLevelNum(chapterID);
            // The last level is the one at index count-1.
            return GetChapterCurIdx(chapterID) == count - 1;
        }

        public static int GetChapterLevelNum(int chapterID)
        {
            return SdConfig.Instance.shLevel.CareerLevelCount(chapterID);
        }

        /// <summary>
        /// On a non-last level, ForwardLevel marks the chapter as no longer new and advances the
        /// index by one. On the last level it wraps the index to 0 and decides the outcome. A
        /// fight-night chapter passes only if the player won. Otherwise, a top-3 finish grants the
        /// reward only if the chapter has not already passed, and first place passes the chapter
        /// and unlocks the next. For example, rank 2 on a first run earns the reward but no pass.
        /// </summary>
        public static void ForwardLevel(int chapterID)
        {
            if (IsLastLevel(chapterID))
            {
                SetChapterCurIdx(chapterID, 0);
                ChapterBean bean = SdConfig.Instance.shChapter.GetBean(chapterID);
                if (GameDataHelper.IsFightNight(bean))
                {
                    if (Game.GlobalData.Instance.IsPlayerWin)
                    {
                        SetChapterPass(chapterID, true);
                        SetChapterUnlock(chapterID + 1, true);
                    }
                }
                else
                {
                    if (GetPlayerRank(chapterID) <= 3
                        && !IsChapterPass(chapterID))
                    {
                        SetChapterReward(chapterID, true);
                    }

                    if (GetPlayerRank(chapterID) == 1)
                    {
                        SetChapterPass(chapterID, true);
                        SetChapterUnlock(chapterID + 1, true);
                    }
                }
            }
            else
            {
                PlayerPrefs.SetInt("KEY_IS_CHAPTER_NEW" + chapterID, 1);
                SetChapterCurIdx(chapterID, GetChapterCurIdx(chapterID) + 1);
            }
        }

        /// <summary>
        /// 撤销此次成功
        /// </summary>
        /// <param name="chapterID"></param>
        public static void RevertLevelIdx(int chapterID)
        {
            int idx = GetChapterCurIdx(chapterID);
            // An index of 0 means ForwardLevel just wrapped from the last level, so undoing
            // restores count-1.
            if (idx == 0)
            {
                SetChapterCurIdx(chapterID, GetChapterLevelNum(chapterID) - 1);
            }
            else
                SetChapterCurIdx(chapterID, idx - 1);
        }


        public static int GetUserRankID(int chapterID)
        {
            // Returns the position the user's record was appended at, count-1, not its current
            // sorted position.
            return rankRecords[chapterID].Count - 1;
        }


        ///通过匹配Name，查找Record
        public static Record GetRecord(List<Record> list, string name)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                Record record = list[i];
                // Matching by name triggers the lazy profile load. Returns null when no name
                // matches.
                if (record.playerBean.name == name)
                {
                    return record;
                }
            }

            return null;
        }

        public static List<Record> GetRank(int chapterID)
        {
            // Sorts the stored list itself with bubble passes, so every holder of the list sees
            // the new order. Higher points come first. On equal points the user is placed above
            // any opponent, and opponents are ordered by string.CompareTo on their names. For
            // example, the user and an opponent both on 6 points end up user first.
            List<Record> records = rankRecords[chapterID];
            for (int i = 1; i < records.Count; ++i)
            {
                for (int j = records.Count - 1; j >= i; --j)
                {
                    Record r1 = records[j - 1];
                    Record r2 = records[j];

                    if (r2.pts > r1.pts
                        || (r2.pts == r1.pts && (r2.isPlayer ||
                                                     (!r1.isPlayer && r2.playerBean.name.CompareTo(r1.playerBean.name) < 0))))
                    {
                        records[j - 1] = r2;
                        records[j] = r1;
                    }
                }
            }

            return records;
        }

        public static int GetPlayerRank(int chapterID)
        {
            // Rank is 1-based; if no user record is present, the list length is returned.
            var lst = GetRank(chapterID);
            for (int i = 0; i < lst.Count; ++i)
            {
                if (lst[i].isPlayer)
                {
                    return i + 1;
                }
            }
            return lst.Count;
        }

        ///模拟其他对手对战
        ///由玩家自己决定对战场次(未知)
        ///写胜负结果积分到存档 
        public static void SimulateOtherRecord(int chapterID,
            string uid1, string uid2)
        {
            // Gives results to lst.Count-2 distinct random records other than uid1 and uid2,
            // alternating a loss and a win, starting with a loss. For example, with 6 records, the
            // 4 others receive lose, win, lose, win.
            List<Record> lst = rankRecords[chapterID];
            int reverseWL = 0;
            int realRecordCount = 0;
            bool[] visit = new bool[lst.Count];
            for (int i = 0; i < visit.Length; ++i)
                visit[i] = false;

            while (realRecordCount < lst.Count - 2)
            {
                int idx = Random.Range(0, lst.Count);
                Record realRecord = lst[idx];
                if (visit[idx] ||
                    realRecord.uid == uid1 || realRecord.uid == uid2)
                {
                    continue;
                }


                visit[idx] = true;
                foreach (Record r in lst)
                {
                    // Updates the first record carrying the chosen uid.
                    if (r.uid == realRecord.uid)
                    {
                        if (reverseWL == 0)
                        {
                            r.lose++;
                        }
                        else
                        {
                            r.win++;
                        }

                        break;
                    }
                }

                reverseWL = (reverseWL + 1) % 2;
                realRecordCount++;
            }
        }

        public static void RecordResult(int chapterID, BattleBean battle)
        {
            List<Record> lst = rankRecords[chapterID];
            // Find returns null when a uid is absent. Every record is snapshotted before the
            // result is applied, so RevertRank leaves untouched records as they are and restores
            // the two fighters.
            Record record1 = lst.Find((BFCareer.Record record) => { return record.uid == battle.player_1; });
            Record record2 = lst.Find((BFCareer.Record record) => { return record.uid == battle.player_2; });
            lst.ForEach((BFCareer.Record record) => { record.CachedRecord(); });
            //1. win；2. lose； 0. no result

            if (battle.result == 0)
            {
            }
            else if (battle.result == 1)
            {
                // Result 1 counts as a win for player_1 and a loss for player_2; result 2 is the
                // reverse.
                record1.win++;
                record2.lose++;
            }
            else if (battle.result == 2)
            {
                record1.lose++;
                record2.win++;
            }

        }

        #endregion
    }
}
