/*
 * Tracks a joined daily gold bonus worth 10 gold a day for 14 days, 140 in total. The joined flag,
 * the join time and the last claim time are kept in PlayerPrefs. The claimed amount is never
 * stored. It is rebuilt from the day gap between joining and the last claim, and what can be
 * claimed now comes from the gap up to the current server time. JoinBonus must run before
 * ClaimBonus pays out anything.
 */
using yX;
using jalriNor.Unity;
using UnityEngine;
using sd.util.time;

public class BFBonus199
{
	//默认每天10金币领取，领取两周
	private int dailyGoldNum;
	private int dailyGoldDays;
	private int totalGold;
    
	public BFBonus199 ()
    {
		dailyGoldNum = 10;
		dailyGoldDays = 14;
		totalGold = dailyGoldNum * dailyGoldDays;
    }

	private static readonly string KEY_HAS_BONUS_199 = "KEY_HAS_BONUS_199";
	private static readonly string KEY_LAST_CLAIM_TIME_STAMP = "KEY_LAST_CLAIM_TIME_STAMP";
	private static readonly string KEY_JOIN_TIME_STAMP = "KEY_JOIN_TIME_STAMP";

    public bool HasBonus199 {
		get { return PlayerPrefs.GetInt (KEY_HAS_BONUS_199, 0) != 0; }
		set { PlayerPrefs.SetInt (KEY_HAS_BONUS_199, value ? 1 : 0); }
	}

	private long LastClaimTimeSec {
		get { return long.Parse (PlayerPrefs.GetString (KEY_LAST_CLAIM_TIME_STAMP, "0")); }
		set { PlayerPrefs.SetString (KEY_LAST_CLAIM_TIME_STAMP, value.ToString ()); }
	}

	private long JoinTimeSec {
		get { return long.Parse (PlayerPrefs.GetString (KEY_JOIN_TIME_STAMP, "0")); }
		set { PlayerPrefs.SetString (KEY_JOIN_TIME_STAMP, value.ToString ()); }
	}

    /// <summary>
    /// Rebuilds the claimed total, counting the join day as one day: if GapDay returns 2, the
    /// result is (2+1)*10 = 30, capped at totalGold.
    /// </summary>
    private int ClaimedNum {
		get {
			if (!HasBonus199 || LastClaimTimeSec == 0)
				return 0;
			int gap = TimeHelper.GapDay (JoinTimeSec, LastClaimTimeSec);
			return Mathf.Min(totalGold, (gap + 1) * dailyGoldNum);
		}
	}

	public int TotalRemainNum {
		get { return totalGold - ClaimedNum; }
	}

	/// <summary>
	/// Before joining, this reports one day's gold as a preview. With no claim yet, the days since
	/// joining are counted inclusively. After a claim, only the day gap since the last claim
	/// counts, so a second claim on the same day gives 0.
	/// </summary>
	public int AvailableNum {
		get {
			if (!HasBonus199)
				return dailyGoldNum;
			if (LastClaimTimeSec == 0) {
				int gap = TimeHelper.GapDay (JoinTimeSec, DoodlePlatform.GetSynServerTimeUtcSec ());
				return Mathf.Min (totalGold - ClaimedNum, (gap + 1) * dailyGoldNum);
			} else {
				int gap = TimeHelper.GapDay (LastClaimTimeSec, DoodlePlatform.GetSynServerTimeUtcSec ());
				yX.Devs.Logger.D ("AvailableNum, gap = " + gap + ", claimedNum = " + ClaimedNum);
				return Mathf.Min (totalGold - ClaimedNum, gap * dailyGoldNum);
			}		
		}
	}

	public bool HasNew {
		get { return (!HasBonus199 || AvailableNum > 0) && HasEntrance; }
    }

	public bool HasEntrance {
		get { return !HasBonus199 || ClaimedNum < totalGold; }
	}

    public void NewUser()
    {
        HasBonus199 = false;
        LastClaimTimeSec = 0;
        JoinTimeSec = 0;
    }

	public void JoinBonus ()
	{
		HasBonus199 = true;
		JoinTimeSec = DoodlePlatform.GetSynServerTimeUtcSec ();
		LastClaimTimeSec = 0;
	}

	/// <summary>
	/// Returns 0 unless joined. The timestamp moves only when something is available, so an empty
	/// claim leaves later counts unchanged.
	/// </summary>
	public int ClaimBonus ()
	{
		if (!HasBonus199)
			return 0;
		int avail = AvailableNum;
		if (avail > 0) {
			LastClaimTimeSec = DoodlePlatform.GetSynServerTimeUtcSec ();
		}
		return avail;
	}
}
