/*
 * Keeps daily login bonus state in PlayerPrefs: the last login timestamp, a consecutive-day
 * counter, per-day claimed and logged flags, and when the bonus was last opened. UpdateLoginTime
 * chooses between two counting rules via IsNeedConsecutive. The non-consecutive rule adds one for
 * each new local calendar day and caps at 7. The consecutive rule cycles 1 to 7 and restarts,
 * clearing claims, when a day is missed. Time comes from synced server time when IsUseServerTime
 * is set on the Android path, and from the device clock otherwise. NewUser must run first to seed
 * the stored timestamp.
 */
using System;
using System.Text;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;
using brinenor.ui;
using sd.util.time;
using jalriNor.Devs;

public class BFDailyBonus
{
    /// <summary>
    /// Public and mutable, so callers can switch both CurrentTimeUtcSec and the controller's
    /// startup login update to the device clock.
    /// </summary>
    public static bool IsUseServerTime = true;
    
    /// <summary>
    /// When true, UpdateLoginTime uses UpdateConsecutiveLogin; as initialised, the non-consecutive
    /// rule runs.
    /// </summary>
    private static bool IsNeedConsecutive = false;
    private static readonly string KEY_DAILYBONUS = "KEY_DAILYBONUS";
    private static readonly string KEY_LAST_LOGIN_TIME_STAMP = "KEY_LAST_LOGIN_TIME_STAMP";
    private static readonly string KEY_CONSECUTIVE_LOGIN_DAY = "KEY_CONSECUTIVE_LOGIN_DAY";
    private static readonly string KEY_IS_CLAIM_DAILYBONUS_FLURRY = "KEY_IS_CLAIM_DAILYBONUS_FLURRY";
    
    public static void SetClaimedFormatItem(int day, string text)
    {
        // One key per day index, built by appending the day number to the prefix, for example day
        // 3 uses the prefix followed by "3".
        PlayerPrefs.SetString("DB_f_claimed" + day, text);
    }

    public static string GetClaimedFormatItem(int day)
    {
        return PlayerPrefs.GetString("DB_f_claimed" + day);
    }
    #region some prefs

    private static long LastLoginTimeUtcSec
    {
        // Stored as a string because PlayerPrefs has no 64-bit integer setter.
        get { return Int64.Parse(PlayerPrefs.GetString(KEY_LAST_LOGIN_TIME_STAMP)); }
        set { PlayerPrefs.SetString(KEY_LAST_LOGIN_TIME_STAMP, value.ToString()); }
    }

    //连续登录天数
    public static int NumConsecutiveLoginDay
    {
        get { return PlayerPrefs.GetInt(KEY_CONSECUTIVE_LOGIN_DAY); }
        set { PlayerPrefs.SetInt(KEY_CONSECUTIVE_LOGIN_DAY, value); }
    }

    //获取是否能打开每日转盘
    public static long LastOpenDailyBonusUtcSec
    {
        get
        {
            // Defaults to "0", so a bonus that was never opened reads as epoch zero and never
            // matches today.
            return Int64.Parse(PlayerPrefs.GetString("LastOpenDailyBonusUtcSec", "0"));
        }
        set
        {
            PlayerPrefs.SetString("LastOpenDailyBonusUtcSec", value.ToString());
        }
    }
    #endregion

    public static void SetIsFlurry(int day, bool isFlurry)
    {
        PlayerPrefs.SetInt(KEY_IS_CLAIM_DAILYBONUS_FLURRY + day, isFlurry ? 1 : 0);
    }

    public static bool IsFlurry(int day)
    {
        return PlayerPrefs.GetInt(KEY_IS_CLAIM_DAILYBONUS_FLURRY + day) != 0;
    }

    public static bool IsTodayAlreadyOpenDailyBonus()
    {
        // Always uses synced server time for "today", regardless of IsUseServerTime.
        return TimeHelper.IsTheSameLocalDay(LastOpenDailyBonusUtcSec, DoodlePlatform.GetSynServerTimeUtcSec());
    }

    #region APIs

    //新建用户
    public static void NewUser()
    {
        LastLoginTimeUtcSec = CurrentTimeUtcSec();
        NumConsecutiveLoginDay = 0;

        LastOpenDailyBonusUtcSec = 0;
        // Clears eight slots, days 0 through 7. Each SetIsClaimed call also notifies the platform,
        // and the logged flags are reset too, so first claims are logged again.
        for (int i = 0; i <= 7; i++)
        {
            SetIsClaimed(i, false);
            SetIsFlurry(i, false);
        }
    }

    public static long CurrentTimeUtcSec()
    {
        if (IsUseServerTime && PlatformInfo.IS_USE_ANDROID)
        {
            return DoodlePlatform.GetSynServerTimeUtcSec();
        }
        else
        {
            return TimeHelper.DateTimeNow2JavaUtcSecond();
        }
    }

    public static void SetIsClaimed(int day, bool isClaimed)
    {
        PlayerPrefs.SetInt(KEY_DAILYBONUS + day, isClaimed ? 1 : 0);
        // The platform is notified on every call, including resets to false.
        DoodlePlatform.ClaimDailyBonus();
        // Logs a day's first claim only once. The consecutive-mode reset clears claimed flags but
        // not logged flags, so re-claiming a day after that reset is not logged again until
        // NewUser.
        if (isClaimed && !IsFlurry(day))
        {
            SetIsFlurry(day, true);
            Singleton<FlurryLogger>.Instance.Claim_Daily_Bouns(day);
        }
	}
	/// <summary>
	/// 当天是否已领取
	/// </summary>
	/// <param name="day"></param>
	/// <returns></returns>
	public static bool IsClaimed(int day)
    {
        return PlayerPrefs.GetInt(KEY_DAILYBONUS + day) > 0;
    }

    #endregion

    public static bool HasUnClaimed()
    {
        // Checks days 0 to count-1; for example, a count of 3 checks days 0, 1 and 2.
        for (int i = 0; i < NumConsecutiveLoginDay; i++)
        {
            if (!IsClaimed(i))
                return true;
        }

        return false;
    }
  
 
    public static void UpdateLoginTime(long utcSeconds)
    {
        // Any exception from either rule is swallowed, leaving the stored values as they were when
        // it was thrown.
        try
        {
            if (IsNeedConsecutive)
            {
                UpdateConsecutiveLogin(utcSeconds);
            }
            else
            {
                UpdateUnConsecutiveLogin(utcSeconds);
            }
        }
        catch (Exception)
        {

        }

    }

    private static void UpdateUnConsecutiveLogin(long utcSeconds)
    {
        //获取上次登录的时间
        DateTime lastLoginTime = TimeHelper.JavaUtcSecondToLocalDateTime(LastLoginTimeUtcSec);
        DateTime now = TimeHelper.JavaUtcSecondToLocalDateTime(utcSeconds);

        // Any change of local date counts as exactly one new day, however many days were skipped
        // and even if the clock moved backward. For example, a last login on the 10th and now the
        // 15th adds only 1.
        if (lastLoginTime.Year != now.Year || lastLoginTime.Month != now.Month || lastLoginTime.Day != now.Day) //年月日中有一个不一样即是第二天（排除闰年）
        {
            NumConsecutiveLoginDay++;                                       //连续登陆天数+1
            // Capped at 7, and claimed flags are not cleared here, so day 7's bonus state carries
            // over.
            if (NumConsecutiveLoginDay >= 8)
            {
                NumConsecutiveLoginDay = 7; //如果不连续了，没有第8天了，但也可能需要第8天，第8天则不clear
            }
            LastLoginTimeUtcSec = utcSeconds;
        }
        // Covers the first run after NewUser on the same day, when the count is still 0.
        if (NumConsecutiveLoginDay == 0)
        {
            NumConsecutiveLoginDay = 1;
        }
    }

    public static bool Is7DayAllCalimed()
    {
        if (NumConsecutiveLoginDay != 7)
            return false;
        for (int i = 0; i < 7; i++)
        {
            if (!IsClaimed(i))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 更新登录时间，并生成连续登录天数
    /// </summary>
    /// <param name="utcSeconds"></param>
    private static void UpdateConsecutiveLogin(long utcSeconds)
    {

        DateTime lastLoginTime = TimeHelper.JavaUtcSecondToLocalDateTime(LastLoginTimeUtcSec);
        DateTime now = TimeHelper.JavaUtcSecondToLocalDateTime(utcSeconds);

        // Exactly the next day increments the count. Reaching 8 restarts the cycle at 1 and clears
        // the claims for days 0 through 7.
        if (lastLoginTime.AddDays(1).IsTheSameDay(now))
        {
            //上次登录时间+一天是这次登录时间
            ++NumConsecutiveLoginDay;
            if (NumConsecutiveLoginDay == 8)
            {
                NumConsecutiveLoginDay = 1;
                for (int i = 0; i <= 7; ++i)
                {
                    SetIsClaimed(i, false);
                }
            }

            LastLoginTimeUtcSec = utcSeconds;
        }
        else if (lastLoginTime.Year < now.Year || lastLoginTime.DayOfYear < now.DayOfYear || lastLoginTime.Year > now.Year || lastLoginTime.DayOfYear > now.DayOfYear)
        {
            ////连续隔了一天以上
            NumConsecutiveLoginDay = 1;
            for (int i = 0; i <= 7; ++i)
            {
                SetIsClaimed(i, false);
            }

            LastLoginTimeUtcSec = utcSeconds;
        }
    }
}
