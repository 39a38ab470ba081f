/*
 * Stores player progress in PlayerPrefs through static and singleton wrappers. These cover a
 * seven-slot store whose offers are rolled from config, navigation flags kept between scenes,
 * attribute training levels with three regenerating free sessions, tutorial progress and currency.
 * RecoveryData drives the training sessions: it keeps a count and a timestamp and adds one unit
 * per elapsed interval, on synced server seconds or local UTC. Most getters fall back to a default
 * when the key is unset, and each NewUser method writes the starting values.
 */
using System.Collections.Generic;
using LitJson;
using player;
using player.Util;
using sd.util.time;
using Config;
using Config.JsonConfig;
using Config.Sheet;
using jalriNor.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Database {
	public class BFStore {
		private const string STORE_REFRESH_TIME_STAMP = "STORE_REFRESH_TIME_STAMP";
		private const string STORE_KEY_RED_DOT = "STORE_KEY_RED_DOT";
		/// <summary>
		/// Filled by Init; every other member indexes this array directly, so Init must run first.
		/// Refresh rerolls slots 1, 2, 3, 5 and 6 only.
		/// </summary>
		static StoreItem[] items = new StoreItem[7];

		public static bool IsEnergyDouble {
			get { return PlayerPrefs.GetInt("KEY_IS_ENERGY_DOUBLE", 0) == 1; }
			set { PlayerPrefs.SetInt("KEY_IS_ENERGY_DOUBLE", value ? 1 : 0); }
		}

		public static long LastRefreshTimeSec {
			get { return long.Parse(PlayerPrefs.GetString(STORE_REFRESH_TIME_STAMP, "0")); }
			set { PlayerPrefs.SetString(STORE_REFRESH_TIME_STAMP, value.ToString()); }
		}

		public static bool IsNeedRefresh {
			get { return RemainAutoRefreshSec < 0; }
		}

		public static bool HasReddot {
			get { return !(PlayerPrefs.GetInt(STORE_KEY_RED_DOT, 0) == 0); }
			set { PlayerPrefs.SetInt(STORE_KEY_RED_DOT, value ? 1 : 0); }
		}

		/// <summary>
		/// Configured refresh interval minus the seconds since the last refresh. With an interval
		/// of 3600, a last refresh at 1000 and now at 4700, this gives 3600-3700 = -100, so
		/// IsNeedRefresh reads true.
		/// </summary>
		public static int RemainAutoRefreshSec {
			get {
				return (int) (ShGlobal.G.store_refresh_time - (DoodlePlatform.GetSynServerTimeUtcSec() - LastRefreshTimeSec));
			}
		}

		/// <summary>
		/// Creates only missing slots, so repeated calls keep the existing objects; each slot's
		/// keys start with store_item plus its index.
		/// </summary>
		public static void Init() {
			for (int i = 0; i < items.Length; i++) {
				if (null == items[i]) {
					items[i] = new StoreItem(string.Format("store_item{0}", i));
				}
			}
		}

		public static void NewUser() {
			Init();
			for (int i = 0; i < items.Length; i++) {
				items[i].IsSold = false;
			}

			HasReddot = false;
			Refresh();
			IsEnergyDouble = false;
		}

		/// <summary>
		/// The refresh time is stamped first, so RemainAutoRefreshSec restarts from the full
		/// interval, and the red dot is raised before the offers are rerolled.
		/// </summary>
		public static void Refresh() {
			LastRefreshTimeSec = DoodlePlatform.GetSynServerTimeUtcSec();
			HasReddot = true;
			InitSlot1();
			InitSlot2();
			InitSlot3();
			InitSlot5();
			InitSlot6();
		}

		private static void InitSlot6() {
			InitSlot(SdConfig.Instance.store.GetBean(6), items[6]);
		}

		private static void InitSlot5() {
			InitSlot(SdConfig.Instance.store.GetBean(5), items[5]);
		}

		private static void InitSlot2() {
			InitSlot(SdConfig.Instance.store.GetBean(2), items[2]);
		}

		private static void InitSlot3() {
			InitSlot(SdConfig.Instance.store.GetBean(3), items[3]);
		}

		/// <summary>
		/// Picks one index by the weights in rate and uses it across the parallel comma lists num,
		/// cost_type and cost, so each list needs an entry at every index rate can yield. The slot
		/// is reopened for sale.
		/// </summary>
		private static void InitSlot(StoreBean bean, StoreItem item) {
			item.IsSold = false;
			int[] nums = StringHelper.Split2IntegerArray(bean.num, ',');
			int[] rates = StringHelper.Split2IntegerArray(bean.rate, ',');
			int index = RandomHelper.RandomWeights(rates);
			item.ItemNum = nums[index];
			item.PriceType = StringHelper.Split2IntegerArray(bean.cost_type, ',')[index];
			item.Price = StringHelper.Split2IntegerArray(bean.cost, ',')[index];
		}

		/// <summary>
		/// Offers one profile ID that is not yet owned, chosen uniformly. Price and currency come
		/// from that ID's position in the full list, so cost and cost_type line up with id rather
		/// than with the filtered list. When every ID is owned, the slot is marked sold and keeps
		/// its old fields.
		/// </summary>
		private static void InitSlot1() {
			StoreBean bean = SdConfig.Instance.store.GetBean(1);
			string[] ids = bean.id.Split(',');
			List<string> hairs = new List<string>();
			List<int> hairIndices = new List<int>();
			for (int i = 0; i < ids.Length; i++) {
				if (!BFProfile.IsOwned(ids[i])) {
					hairs.Add(ids[i]);
					hairIndices.Add(i);
				}
			}

			if (hairs.Count == 0) {
				items[1].IsSold = true;
				return;
			}

			items[1].IsSold = false;
			int idx = Random.Range(0, hairs.Count);
			items[1].ProfileID = hairs[idx];
			items[1].Price = StringHelper.Split2IntegerArray(bean.cost, ',')[hairIndices[idx]];
			items[1].PriceType = StringHelper.Split2IntegerArray(bean.cost_type, ',')[hairIndices[idx]];
		}

		public static StoreItem GetStoreItem(int id) {
			return items[id];
		}

		/// <summary>
		/// Only flips the sold flag and returns false if it was already set; this method deducts no
		/// currency.
		/// </summary>
		public static bool Buy(int idx) {
			if (items[idx].IsSold) {
				return false;
			}

			items[idx].IsSold = true;
			return true;
		}

		/// <summary>
		/// Persists one slot under its prefix plus a suffix, e.g. store_item3price. Unset values
		/// read as not sold, an empty profile, 1, 1 and 0.
		/// </summary>
		public class StoreItem {
			string key;

			public StoreItem(string key) {
				this.key = key;
			}

			public bool IsSold {
				get { return PlayerPrefs.GetInt(key + "issold", 0) == 1; }
				set { PlayerPrefs.SetInt(key + "issold", value ? 1 : 0); }
			}

			public string ProfileID {
				get { return PlayerPrefs.GetString(key + "profile", string.Empty); }
				set { PlayerPrefs.SetString(key + "profile", value); }
			}

			public int ItemNum {
				get { return PlayerPrefs.GetInt(key + "num", 1); }
				set { PlayerPrefs.SetInt(key + "num", value); }
			}

			public int Price {
				get { return PlayerPrefs.GetInt(key + "price", 1); }
				set { PlayerPrefs.SetInt(key + "price", value); }
			}

			public int PriceType {
				get { return PlayerPrefs.GetInt(key + "pricetype", 0); }
				set { PlayerPrefs.SetInt(key + "pricetype", value); }
			}
		}
	}

	/// <summary>
	/// Flags carried across scene changes. When unset, the chapter is 1, quick play, balance and
	/// easy mode read as on, and the return target is MainPage.
	/// </summary>
	public class BFTemp {
		public enum BackFromGameMode {
			MainPage,
			Career,
			QuickPlay,
		}

		private const string KEY_CHAPTER_CHOOSE = "KEY_CHAPTER_CHOOSE";
		private const string KEY_IS_QUICKPLAY = "KEY_IS_QUICKPLAY";
		private const string KEY_IS_BALANCE = "KEY_IS_BALANCE";
		private const string KEY_BACK_FROM_GAME = "KEY_BACK_FROM_GAME";
		private const string EASY_MODE = "EASY_MODE";

		public static int ChapterChoose {
			get { return PlayerPrefs.GetInt(KEY_CHAPTER_CHOOSE, 1); }
			set { PlayerPrefs.SetInt(KEY_CHAPTER_CHOOSE, value); }
		}

		public static bool IsQuickPlay {
			get { return PlayerPrefs.GetInt(KEY_IS_QUICKPLAY, 1) == 1; }
			set { PlayerPrefs.SetInt(KEY_IS_QUICKPLAY, value ? 1 : 0); }
		}

		public static bool IsBalance {
			get { return PlayerPrefs.GetInt(KEY_IS_BALANCE, 1) == 1; }
			set { PlayerPrefs.SetInt(KEY_IS_BALANCE, value ? 1 : 0); }
		}

		public static bool IsEasyMode {
			get { return PlayerPrefs.GetInt(EASY_MODE, 1) == 1; }
			set { PlayerPrefs.SetInt(EASY_MODE, value ? 1 : 0); }
		}

		public static BackFromGameMode BackFromGame {
			get { return (BackFromGameMode)PlayerPrefs.GetInt(KEY_BACK_FROM_GAME, (int)BackFromGameMode.MainPage); }
			set { PlayerPrefs.SetInt(KEY_BACK_FROM_GAME, (int)value); }
		}
	}

	public class BFTrain : yX.Cs.Singleton<BFTrain> {
		private const string KEY_ATTR_STRENGTH_LEVEL = "ATTR_STRENGTH_LEVEL";
		private const string KEY_ATTR_SPEED_LEVEL = "ATTR_SPEED_LEVEL";
		private const string KEY_ATTR_STAMINA_LEVEL = "ATTR_STAMINA_LEVEL";
		private const string KEY_ATTR_HEALTH_LEVEL = "ATTR_HEALTH_LEVEL";

		/// <summary>
		/// Three free training sessions, each capped at one use and regaining it every gym_free
		/// seconds on server time. Overflow is allowed, so a grant can lift a session above one.
		/// </summary>
		public readonly RecoveryData[] trains = new RecoveryData[3];

		public BFTrain() {
			sInstance = this;

			for (int i = 0; i < trains.Length; i++) {
				trains[i] = new RecoveryData("KEY_TRAIN_" + i, "KEY_TRAIN_TIME_STAMP_" + i, ShGlobal.G.gym_free, () => 1, true, true);
			}
		}

		public static int StrengthLevel {
			get { return PlayerPrefs.GetInt(KEY_ATTR_STRENGTH_LEVEL, 1); }
			set { PlayerPrefs.SetInt(KEY_ATTR_STRENGTH_LEVEL, value); }
		}

		public static int SpeedLevel {
			get { return PlayerPrefs.GetInt(KEY_ATTR_SPEED_LEVEL, 1); }
			set { PlayerPrefs.SetInt(KEY_ATTR_SPEED_LEVEL, value); }
		}

		public static int StaminaLevel {
			get { return PlayerPrefs.GetInt(KEY_ATTR_STAMINA_LEVEL, 1); }
			set { PlayerPrefs.SetInt(KEY_ATTR_STAMINA_LEVEL, value); }
		}

		public static int HealthLevel {
			get { return PlayerPrefs.GetInt(KEY_ATTR_HEALTH_LEVEL, 1); }
			set { PlayerPrefs.SetInt(KEY_ATTR_HEALTH_LEVEL, value); }
		}

		public static int NextStrength {
			get { return GetNext(BFPlayer.EquipStrength(), StrengthLevel); }
		}

		public static int NextSpeed {
			get { return GetNext(BFPlayer.EquipSpeed(), SpeedLevel); }
		}

		public static int NextStamina {
			get { return GetNext(BFPlayer.EquipStamina(), StaminaLevel); }
		}

		public static int NextHealth {
			get { return GetNext(BFPlayer.EquipHealth(), HealthLevel); }
		}

		/// <summary>
		/// Preview of an attribute after the next upgrade: the current value plus the point of the
		/// current level, capped at maxAttr. Past maxLevel the value is unchanged. E.g. a value of
		/// 40 at a level worth 5 points gives 45.
		/// </summary>
		private static int GetNext(int curAttr, int curLevel) {
			if (curLevel > ShAttribute.maxLevel) return curAttr;
			return Mathf.Min(ShAttribute.maxAttr, curAttr + SdConfig.Instance.shAttribute.GetBean(curLevel).point);
		}

		public void NewUser() {
			for (int i = 0; i < trains.Length; i++)
				trains[i].NewUser();
			// Levels restart at 1, the first row the upgrade methods look up in shAttribute.
			HealthLevel = StaminaLevel = SpeedLevel = StrengthLevel = 1;
		}

		public void Update() {
			for (int i = 0; i < trains.Length; i++)
				trains[i].Update();
		}

		public void SynServerTime() {
			for (int i = 0; i < trains.Length; i++)
				trains[i].SynTimeStamp();
		}

		/// <summary>
		/// Adds the point of the current level to the stat, then advances the level; once the level
		/// exceeds maxLevel the call does nothing. The other three upgrades follow the same
		/// pattern.
		/// </summary>
		public static void UpgradeStrength() {
			if (StrengthLevel > ShAttribute.maxLevel) {
				return;
			}


			BFPlayer.strength += SdConfig.Instance.shAttribute.GetBean(StrengthLevel).point;
			StrengthLevel++;
		}

		public static void UpgradeSpeed() {
			if (SpeedLevel > ShAttribute.maxLevel) {
				return;
			}

			BFPlayer.speed += SdConfig.Instance.shAttribute.GetBean(SpeedLevel).point;
			SpeedLevel++;
		}

		public static void UpgradeStamina() {
			if (StaminaLevel > ShAttribute.maxLevel) {
				return;
			}

			BFPlayer.stamina += SdConfig.Instance.shAttribute.GetBean(StaminaLevel).point;
			StaminaLevel++;
		}

		public static void UpgradeHealth() {
			if (HealthLevel > ShAttribute.maxLevel) {
				return;
			}

			BFPlayer.health += SdConfig.Instance.shAttribute.GetBean(HealthLevel).point;
			HealthLevel++;
		}

		public int NumFreeTrain() {
			int n = 0;
			for (int i = 0; i < trains.Length; i++) {
				n += trains[i].RemainNum;
			}

			return n;
		}

		/// <summary>
		/// Returns 0 as soon as any session has a use; otherwise it returns the shortest wait among
		/// the sessions checked so far.
		/// </summary>
		public int HasTrainNumRemainSec() {
			int sec = int.MaxValue;
			for (int i = 0; i < trains.Length; i++) {
				if (trains[i].RemainNum > 0) {
					sec = 0;
					break;
				}

				sec = Mathf.Min(sec, trains[i].RemainRecoveryTimeSec());
			}

			return sec;
		}
	}

	public class BFTutorial {
		public static int Step {
			get { return PlayerPrefs.GetInt("TutorStep", 0); }
			set { PlayerPrefs.SetInt("TutorStep", value); }
		}

		public static void NewUser() {
			Step = 0;
		}

		/// <summary>
		/// Finished when the platform turns the tutorial off or when the saved step has reached the
		/// number of tutorial rows.
		/// </summary>
		public static bool IsFinished {
			get {
				if (!DoodlePlatform.isOpenTutorial()) {
					return true;
				}

				return Step >= SdConfig.Instance.shTutorial.Count();
			}
		}

		/// <summary>
		/// Sets the step to the row count, so IsFinished then reads true.
		/// </summary>
		public static void Finish() {
			Step = SdConfig.Instance.shTutorial.Count();
		}
	}

	public class BFWealth {
		public const string KEY_SILVER = "SILVER";
		public const string KEY_GOLD = "GOLD";

		/// <summary>
		/// Read without a default, so an unset key gives 0.
		/// </summary>
		public static int Silver {
			get { return PlayerPrefs.GetInt(KEY_SILVER); }
			set { PlayerPrefs.SetInt(KEY_SILVER, value); }
		}

		public static int Gold {
			get { return PlayerPrefs.GetInt(KEY_GOLD); }
			set { PlayerPrefs.SetInt(KEY_GOLD, value); }
		}

		public static void NewUser() {
			Silver = 1000;
			Gold = 10;
		}
	}
}

/// <summary>
/// Counts a resource that regains one unit per recoveryTimeSec up to MaxNum. The count and the
/// start of the current interval are kept in PlayerPrefs under the given keys.
/// </summary>
public class RecoveryData {
	public delegate int FullNum();

	/// <summary>
	/// Called on every read, so the cap follows whatever the delegate returns at that moment.
	/// </summary>
	FullNum _MaxNum;
	string KEY_NUM, KEY_TIME_STAMP;
	public int recoveryTimeSec;
	bool useServerTime;
	bool remainNumCanOverFlow;
	public EventDelegate.Callback onRemainNumZero2One;

	public RecoveryData(string keyNum, string keyTimeStamp, int recoveryTimeSec, FullNum maxNum,
		bool remainNumCanOverFlow, bool useServerTime) {
		this.recoveryTimeSec = recoveryTimeSec;
		this.useServerTime = useServerTime;
		this.remainNumCanOverFlow = remainNumCanOverFlow;
		_MaxNum = maxNum;
		KEY_NUM = keyNum;
		KEY_TIME_STAMP = keyTimeStamp;
	}

	public int MaxNum {
		get { return _MaxNum(); }
	}

	public int RemainNum {
		get {
			return PlayerPrefs.GetInt(KEY_NUM);
		}
		// Writes first, then clamps to the cap only when overflow is off; with overflow on, a
		// value above the cap is kept.
		set {
			PlayerPrefs.SetInt(KEY_NUM, value);
			if (RemainNum > _MaxNum() && !remainNumCanOverFlow) {
				RemainNum = _MaxNum();
			}
		}
	}

	public int ShortNumToFull {
		get { return Mathf.Max(0, MaxNum - RemainNum); }
	}

	public long TimeStampSec {
		get { return long.Parse(PlayerPrefs.GetString(KEY_TIME_STAMP, "0")); }
		set { PlayerPrefs.SetString(KEY_TIME_STAMP, value.ToString()); }
	}

	public void NewUser() {
		RemainNum = _MaxNum();
		TimeStampSec = CurrentTimeSec();
	}

	public bool Update()
	{
		// Nothing regenerates while the count is full or while the current time reads 0.
		if (IsFull() || CurrentTimeSec() == 0)
		{
			return false;
		}

		long i64DetlaTimeSec = CurrentTimeSec() - TimeStampSec;
		if (i64DetlaTimeSec < 0)
		{
			// StampTime is in the future
			i64DetlaTimeSec = recoveryTimeSec;
		}

		// Counts whole intervals. With an interval of 600 and 1300 s elapsed, n is 2, the count
		// rises by 2 up to the cap, and the stamp moves to now, dropping the leftover 100 s. The
		// zero-to-one callback fires before the count changes.
		if (i64DetlaTimeSec >= recoveryTimeSec) {
			int n = (int) (i64DetlaTimeSec / recoveryTimeSec);
			if (RemainNum == 0 && null != onRemainNumZero2One) {
				onRemainNumZero2One();
			}

			if (RemainNum + n >= _MaxNum()) {
				RemainNum = _MaxNum();
			} else {
				RemainNum += n;
			}

			TimeStampSec = CurrentTimeSec();
			return true;
		}
		return false;
	}

	public int RemainFullTimeSec() {
		if (IsFull()) {
			return 0;
		}

		// Before any time is available, an empty count reports one interval per unit up to the
		// cap.
		if (RemainNum == 0 && CurrentTimeSec() == 0) {
			return recoveryTimeSec * _MaxNum();
		}

		// Remaining part of the current interval plus a whole interval for each further missing
		// unit. With interval 600, cap 5, count 2 and 200 s elapsed: 400 + 2*600 = 1600.
		long i64DetaTimeSec = CurrentTimeSec() - TimeStampSec;
		int left = (int)(recoveryTimeSec - i64DetaTimeSec);
		left += (_MaxNum() - RemainNum - 1) * recoveryTimeSec;
		return Mathf.Max(0, left);
	}

	/// <summary>
	/// Virtual, so a subclass can supply another clock; otherwise it returns synced server UTC
	/// seconds or local UTC ticks converted to seconds.
	/// </summary>
	public virtual long CurrentTimeSec() {
		return useServerTime ? DoodlePlatform.GetSynServerTimeUtcSec() : TimeHelper.Ticks2Second(System.DateTime.UtcNow.Ticks);
	}

	// inc > 0 add number
	// inc < 0 subtract number
	public bool ChangeRemainNum(int inc) {
		// A change that would drop below zero is refused and leaves the count as it was.
		int left = RemainNum + inc;
		if (left < 0) {
			return false;
		}

		// Leaving the full state restarts the interval now, because Update does not move the stamp
		// while full. E.g. with cap 1, count 1 and inc -1, this stamps now and sets the count to
		// 0.
		if (RemainNum >= _MaxNum() && left < _MaxNum()) {
			TimeStampSec = CurrentTimeSec();
		}

		RemainNum = left;
		return true;
	}

	public bool IsFull() {
		return RemainNum >= MaxNum;
	}

	/// <summary>
	/// Seconds until the next unit, floored at 0; it does not check whether the count is already
	/// full.
	/// </summary>
	public int RemainRecoveryTimeSec() {
		long i64DetaTimeSec = CurrentTimeSec() - TimeStampSec;
		return Mathf.Max(0, (int) (recoveryTimeSec - i64DetaTimeSec));
	}

	public void SynTimeStamp() {
		// Sets a starting stamp for a server-timed counter that is below its cap and has no stored
		// stamp (0 or less).
		if (useServerTime && RemainNum < _MaxNum() && TimeStampSec <= 0) {
			TimeStampSec = CurrentTimeSec();
		}
	}
}
