/*
 * Keeps achievement progress and claimed flags in PlayerPrefs under per-id keys, checked against
 * definitions from SdConfig.Instance.shAchievement. Progress is capped at each achievement's
 * parameter; when an update brings it to that target, the achievement is passed to
 * AchivementMonitor and the top bar page refreshes. IsClaimed and IsFullfill are the state that
 * ShAchievement reads when filtering and ordering.
 */
using Database;
using Config.JsonConfig;
using Config.Sheet;
using System.Collections.Generic;
using UnityEngine;

namespace Database
{
    public class BFAchievement
    {
        public static string ParmKey (int id)
        {
            return string.Format ("AchID{0}", id);
        }

        public static string ClaimedKey (int id)
        {
            return string.Format ("AchClaimed{0}", id);
        }

        public static bool IsClaimed (int id)
        {
            // A missing key reads as 0, so anything never saved counts as unclaimed.
            return PlayerPrefs.GetInt (ClaimedKey (id), 0) == 1;
        }

        public static void SetClaimed (int id, bool claimed)
        {
            PlayerPrefs.SetInt (ClaimedKey (id), claimed ? 1 : 0);
        }

        public static int GetParm (int id)
        {
            // Missing progress reads as 0.
            return PlayerPrefs.GetInt (ParmKey (id), 0);
        }

        public static void SetParm (int id, int parm)
        {
            PlayerPrefs.SetInt (ParmKey (id), parm);
        }

        /// <summary>
        /// Resets progress and claimed flags for every configured achievement.
        /// </summary>
        public static void NewUser ()
        {
            for (int i = 0; i < SdConfig.Instance.shAchievement.list.Count; i++) {				
                SetParm (SdConfig.Instance.shAchievement.list [i].id, 0);
                SetClaimed (SdConfig.Instance.shAchievement.list [i].id, false);
            }
        }

        /// <summary>
        /// Raises stored progress for each achievement of the type to parm, capped at its target,
        /// and never lowers it; with target 10 and stored 4, parm 12 stores 10 and notifies once,
        /// and a later parm 15 changes nothing.
        /// </summary>
        public static void UpdateGreaterParmWithType (int type, int parm)
        {
            List<AchievementBean> list = SdConfig.Instance.shAchievement.list;
            for (int i = 0; i < list.Count; i++) {
                AchievementBean achive = list [i];
                if (achive.type == type) {
                    int id = achive.id;
                    int maxParm = achive.parameter;
                    // Read before SetParm so the notification fires only on the move from below
                    // target to reaching it.
                    bool isFirstFulfill = GetParm (id) < maxParm;
                    if (parm > GetParm (id)) {
                        SetParm (id, Mathf.Min (parm, maxParm));
                        if (IsFullfill (id) && isFirstFulfill) {
                            brinenor.ui.PageManager.Instance.GetPage<brinenor.ui.PageTopBar> ().Refresh ();
                            AchivementMonitor.Instance.AddAchive (achive);
                        }
                    }
                }
            }
        }

        public static void AddParmWithType (int type, int inc)
        {
            // Types with no achievements return early, avoiding the indexer throw.
            if (!SdConfig.Instance.shAchievement.achiveByType.ContainsKey (type)) {
                return;
            }

            List<AchievementBean> list = SdConfig.Instance.shAchievement.achiveByType [type];
            for (int i = 0; i < list.Count; i++) {
                AchievementBean achive = list [i];
                if (achive.type == type) {
                    int id = achive.id;
                    int maxParm = achive.parameter;
                    // Only achievements still below target change; with target 5, stored 3 and inc
                    // 4 the value becomes 5 and the achievement is reported.
                    if (GetParm (id) < maxParm) {
                        SetParm (id, Mathf.Min (maxParm, GetParm (id) + inc));
                        if (IsFullfill (id)) {
                            AchivementMonitor.Instance.AddAchive (achive);
                            brinenor.ui.PageManager.Instance.GetPage<brinenor.ui.PageTopBar> ().Refresh ();
                        }
                    }
                }
            }
        }

        public static bool IsFullfill (int id)
        {
            // Fulfilled once stored progress reaches the row's parameter.
            return GetParm (id) >= SdConfig.Instance.shAchievement.GetBean (id).parameter;
        }

        /// <summary>
        /// True on the first fulfilled achievement that is still unclaimed.
        /// </summary>
        public static bool HasClaimableAchivement ()
        {
            List<AchievementBean> list = SdConfig.Instance.shAchievement.list;
            for (int i = 0; i < list.Count; i++) {
                AchievementBean bean = list [i];
                if (IsFullfill (bean.id) && !IsClaimed (bean.id)) {
                    return true;
                }
            }
            return false;
        }
    }
}
