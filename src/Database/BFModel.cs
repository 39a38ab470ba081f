/*
 * Central save-data model that owns the limited-time offer (LTO) state, the energy recovery
 * tracker and the train object, and runs first-run setup for every persistent subsystem. NewUser
 * resets all stores when the saved new-user flag is set or the platform asks for a reset, then
 * starts the LTO timer and saves. The LTO start is kept as UTC ticks. The values -1 and -2,
 * written by NewUser and BuyLto, make IsLtoOpen false, and so does a stored 0. BFOneShot keeps
 * once-per-user flags and cached attribute values, which IncreaseAttr moves toward the equipped
 * totals.
 */
using UnityEngine;
using Database;
using jalriNor.Cs;


public class BFModel
{
    /// <summary>
    /// Offer definition read once in the constructor. IsLtoOpen compares its time field against
    /// elapsed seconds, so that field is the offer duration in seconds.
    /// </summary>
    private LTOfferBean ltOfferBean;

    public readonly BFTrain bfTrain;

    private readonly RecoveryData energyManager;

    public BFModel()
    {
        ltOfferBean = SdConfig.Instance.shLtOffer.GetLtoBean();
        bfTrain = new BFTrain();
        // Energy is persisted under the two keys and recovers at the configured energy_time. The
        // cap is passed as a delegate, so it reads BFStore.IsEnergyDouble whenever it is invoked.
        // For example, an energy_max of 30 yields a cap of 60 while double energy is active.
        energyManager = new RecoveryData("KEY_ENERGY", "KEY_ENERGY_TIME_STAMP", Config.Sheet.ShGlobal.G.energy_time, new RecoveryData.FullNum(() => Config.Sheet.ShGlobal.G.energy_max * (BFStore.IsEnergyDouble ? 2 : 1)), true, false);
    }

    public static string KEY_IS_NEW_USER = "KEY_IS_NEW_USER";
    public static string KEY_HP_NUM_UPGRADE_WITH_GOLD = "KEY_HP_NUM_UPGRADE_WITH_GOLD";
    public static string KEY_GOLD_SPIN_NUM = "KEY_GOLD_SPIN_NUM";
    public static string KEY_AD_FREE = "KEY_AD_FREE";
    public static string KEY_TUTORIAL_STEP = "KEY_TUTORIAL_STEP";

    public static string KEY_LTO_START_TIME_TICKS = "KEY_LTO_START_TIME_TICKS";
    public static long LtoStartTimeTicks
    {
        get
        {
            // Stored as a string because PlayerPrefs has no long setter. A missing key parses as
            // 0, which IsLtoOpen treats as closed.
            return long.Parse(PlayerPrefs.GetString(KEY_LTO_START_TIME_TICKS, "0"));
        }
        set
        {
            PlayerPrefs.SetString(KEY_LTO_START_TIME_TICKS, value.ToString());
        }
    }

    public bool IsNewUser
    {
        get
        {
            // A missing key defaults to 1, so a fresh install counts as a new user until NewUser
            // writes 0.
            return PlayerPrefs.GetInt(KEY_IS_NEW_USER, 1) == 1;
        }
    }

    public int SpinWithGoldNum
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_GOLD_SPIN_NUM, 0);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_GOLD_SPIN_NUM, value);
        }
    }

    public RecoveryData EnergyManager
    {
        get
        {
            return energyManager;
        }
    }

    public static bool IsAdFree
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_AD_FREE) > 0;
        }
        set
        { 
            PlayerPrefs.SetInt(KEY_AD_FREE, value ? 1 : 0);
            // Every assignment also forwards the flag to the platform layer, so the saved value
            // and the platform setting change together.
            DoodlePlatform.SetAdFree(value);
        }
    }

    public int NumHPUpgradeWithGold
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_HP_NUM_UPGRADE_WITH_GOLD);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_HP_NUM_UPGRADE_WITH_GOLD, value);
        }
    }

    public int Energy
    {
        get
        {
            return energyManager.RemainNum;
        }
        set
        {
            energyManager.RemainNum = value;
        }
    }

    public void SynServerTime()
    {
        // Each time-driven subsystem is resynced with server time. The daily bonus receives the
        // server UTC seconds directly.
        energyManager.SynTimeStamp();
        bfTrain.SynServerTime();
        BFDailyBonus.UpdateLoginTime(DoodlePlatform.GetSynServerTimeUtcSec());
    }

    public bool NewUser()
    {
        // The platform check lets the reset run on every startup, even after KEY_IS_NEW_USER has
        // been cleared.
        if (IsNewUser || DoodlePlatform.isNewUserEveryStartup())
        {
            LtoStartTimeTicks = -1;
            IsAdFree = false;
            NumHPUpgradeWithGold = 1;
            SpinWithGoldNum = 0;

            // BFPlayer.NewUser runs before BFProfile.NewUser and BFOneShot.NewUser because both of
            // those read the starting equipment that BFPlayer writes.
            BFPlayer.NewUser();
            energyManager.NewUser();
            bfTrain.NewUser();
            BFDailyBonus.NewUser();
            BFAchievement.NewUser();
            BFUnityAd.NewUser();
            BFSetting.NewUser();
            BFSkill.NewUser();
            BFWealth.NewUser();
            BFProfile.NewUser();
            BFStore.NewUser();
            BFTutorial.NewUser();
            BFOneShot.NewUser();
            BFCareer.NewUser();

            // The flag is cleared only after every subsystem has been reset. OpenLto then replaces
            // the -1 written above, so the offer timer starts at first run, and flush writes
            // everything to disk.
            PlayerPrefs.SetInt(KEY_IS_NEW_USER, 0);
            OpenLto();
            TestNewUser();
            flush();
            return true;
        }
        return false;
    }

    public void Init()
    {
        BFStore.Init();
        BFCareer.InitLeaderBoards();
    }

    private void TestNewUser()
    {
    }
    public bool UpdateEnergy()
    {
        return energyManager.Update();
    }

    public static void flush()
    {
        PlayerPrefs.Save();
    }

    public void BuyLto()
    {
        // -2 is not positive, so IsLtoOpen returns false from now on. The rewards below come from
        // a fresh lookup of the offer sheet, not from the bean cached in the constructor.
        BFModel.LtoStartTimeTicks = -2;
        IsAdFree = true;
        LTOfferBean bean = SdConfig.Instance.shLtOffer.GetLtoBean();
        // Gold and silver amounts are truncated to int before they are granted. The two item ids
        // go to BFProfile.AddProfile, which skips ids that have no bean.
        BFController.Instance.ChangeGold((int)(bean.gold), null, string.Empty);
        BFController.Instance.ChangeSilver((int)(bean.silver), string.Empty);
        BFProfile.AddProfile(bean.item1);
        BFProfile.AddProfile(bean.item2);
        Singleton<FlurryLogger>.Instance.LimitedOffer_Purchased();
    }

    public void OpenLto()
    {
        LtoStartTimeTicks = System.DateTime.UtcNow.Ticks;
    }

    public bool IsLtoOpen()
    {
        // Despite the variable name, this holds ticks (100 ns units), not milliseconds. Example:
        // with ltOfferBean.time at 3600 and the offer opened 1800 s ago, TotalSeconds is 1800,
        // which is less than 3600, so the offer is open. At 3600 s or later, or with a stored
        // value that is not positive, it is closed.
        long millTimeOfNow = (LtoStartTimeTicks);
        System.TimeSpan timeSpan = new System.TimeSpan(System.DateTime.UtcNow.Ticks - millTimeOfNow);
        return millTimeOfNow > 0 && timeSpan.TotalSeconds < ltOfferBean.time;
    }

    public static void FlurryFirstDollarConsume(string type, string dollar)
    {
        // Logs the first real-money purchase only once per user. The flag defaults to true, is
        // cleared before logging, and is set back to true by NewUser.
        if (BFOneShot.FirstDollarConsume)
        {
            BFOneShot.FirstDollarConsume = false;
            Singleton<FlurryLogger>.Instance.First_Charge(type, dollar);
        }
    }
}

namespace Database
{
    public class BFOneShot
    {
        public BFOneShot()
        {

        }

        public static string KEY_IS_OPEN_BONUS199_LTO = "KEY_IS_OPEN_BONUS199_LTO";
        public static string KEY_IS_CLICK_MORE_GAME = "KEY_IS_CLICK_MORE_GAME";
        public static string KEY_FIRST_DOLLAR_CONSUME = "KEY_FIRST_DOLLAR_CONSUME";
        public static string KEY_LAST_ENTRY_GAME_TIME = "KEY_LAST_ENTRY_GAME_TIME";
        public static string KEY_RELEASE_VERION = "KEY_RELEASE_VERION";

        /// <summary>
        /// Each cached attribute falls back to the current equipped total when no value is stored,
        /// so a missing key reads as already caught up.
        /// </summary>
        public static int CachedStrength
        {
            get
            {
                return PlayerPrefs.GetInt("CachedStrength", BFPlayer.EquipStrength());
            }
            set
            {
                PlayerPrefs.SetInt("CachedStrength", value);
            }
        }

        public static int CachedSpeed
        {
            get
            {
                return PlayerPrefs.GetInt("CachedSpeed", BFPlayer.EquipSpeed());
            }
            set
            {
                PlayerPrefs.SetInt("CachedSpeed", value);
            }
        }

        public static int CachedStamina
        {
            get
            {
                return PlayerPrefs.GetInt("CachedStamina", BFPlayer.EquipStamina());
            }
            set
            {
                PlayerPrefs.SetInt("CachedStamina", value);
            }
        }

        public static int CachedHealth
        {
            get
            {
                return PlayerPrefs.GetInt("CachedHealth", BFPlayer.EquipHealth());
            }
            set
            {
                PlayerPrefs.SetInt("CachedHealth", value);
            }
        }

        public static string UserBirthReleaseVersion
        {
            get
            {
                // Reads 1.0.0 when never set. NewUser records the current release instead.
                return PlayerPrefs.GetString(KEY_RELEASE_VERION, "1.0.0");
            }
            set
            {
                PlayerPrefs.SetString(KEY_RELEASE_VERION, value);
            }
        }

        public static long LastEntryGameTimeUtcSec
        {
            get
            {
                return long.Parse(PlayerPrefs.GetString(KEY_LAST_ENTRY_GAME_TIME, "0"));
            }
            set
            {
                PlayerPrefs.SetString(KEY_LAST_ENTRY_GAME_TIME, value.ToString());
            }
        }

        public static bool FirstDollarConsume
        {
            get
            {
                return PlayerPrefs.GetInt(KEY_FIRST_DOLLAR_CONSUME, 1) > 0;
            }
            set
            {
                PlayerPrefs.SetInt(KEY_FIRST_DOLLAR_CONSUME, value ? 1 : 0);
            }
        }

        public static bool IsOpenBonus199Lto
        {
            set
            {
                PlayerPrefs.SetInt(KEY_IS_OPEN_BONUS199_LTO, value ? 1 : 0);
            }
            get
            {
                return PlayerPrefs.GetInt(KEY_IS_OPEN_BONUS199_LTO, 0) != 0;
            }
        }

        public static bool IsClickMoreGame
        {
            set
            {
                PlayerPrefs.SetInt(KEY_IS_CLICK_MORE_GAME, value ? 1 : 0);
            }
            get
            {
                // Read without a default, so a missing key reads as 0, which is false.
                return PlayerPrefs.GetInt(KEY_IS_CLICK_MORE_GAME) != 0;
            }
        }

        #region Operate

        public static void NewUser()
        {
            IsOpenBonus199Lto = false;
            IsClickMoreGame = false;
            FirstDollarConsume = true;
            LastEntryGameTimeUtcSec = 0;
            CachedStrength = BFPlayer.EquipStrength();
            CachedHealth = BFPlayer.EquipHealth();
            CachedStamina = BFPlayer.EquipStamina();
            CachedSpeed = BFPlayer.EquipSpeed();
            UserBirthReleaseVersion = Release.current_version;
        }

        /// <summary>
        /// Moves each cached attribute one third of the way toward its equipped total, but only
        /// when the equipped total is higher. A cached value that is already at or above the
        /// equipped total is left unchanged.
        /// </summary>
        public static void IncreaseAttr()
        {
            const float IncreasePercentage = 0.33333334f;
            if (BFPlayer.EquipHealth() > CachedHealth)
                CachedHealth = Lerp(CachedHealth, BFPlayer.EquipHealth(), IncreasePercentage);

            if (BFPlayer.EquipSpeed() > CachedSpeed)
                CachedSpeed = Lerp(CachedSpeed, BFPlayer.EquipSpeed(), IncreasePercentage);

            if (BFPlayer.EquipStamina() > CachedStamina)
                CachedStamina = Lerp(CachedStamina, BFPlayer.EquipStamina(), IncreasePercentage);

            if (BFPlayer.EquipStrength() > CachedStrength)
                CachedStrength = Lerp(CachedStrength, BFPlayer.EquipStrength(), IncreasePercentage);
        }

        static int Lerp(int from, int to, float factor)
        {
            // The step is truncated, raised to at least 1, and the result is clamped into the
            // range from to to. For example, 100 toward 112 gives a delta of 4 and a result of
            // 104. 100 toward 101 gives a delta of 0, which is raised to 1, so the result is 101.
            int delta = (int)((to - from) * factor);
            if(delta < 1)
                delta = 1;
            return Mathf.Clamp(from + delta, from, to);
        }
        #endregion
    }
}
