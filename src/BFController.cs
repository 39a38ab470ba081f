/*
 * Acts as the persistent game-wide controller: on the first Start it loads or creates the player
 * model, settles login and tutorial state and pulls server time. Each frame it runs a one-second
 * energy tick, a ten-second notification flush, desktop-only debug and pause keys, and Escape/back
 * navigation. The static isInit flag gates the energy tick, so the model is never read before Init
 * has built it. The currency and energy methods check the balance before changing it. On success
 * they play the consume effect and refresh the top bar; on failure they open the matching
 * shortfall dialog and change nothing.
 */
using Database;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;
using brinenor.ui;
using brinenor.scene;
using Game;
using jalriNor.Devs;
using UI.DALMEDOR;


/// <summary>
/// Database Manager
/// </summary>
public class BFController : GlobalSingletonScript<BFController>
{
    /// <summary>
    /// Static, so once set, Start on any later instance skips Init and the achievement monitor
    /// start.
    /// </summary>
    public static bool isInit = false;
    /// <summary>
    /// Built in Init; Update reads it only after isInit is true.
    /// </summary>
    public BFModel model;

    /// <summary>
    /// Invoked from Update on every energy tick, whether or not energy actually changed; left null
    /// when no page has registered.
    /// </summary>
    [HideInInspector]
    public EventDelegate.Callback energyWinUpdate;
    [HideInInspector]
    public EventDelegate.Callback specialOfferUpdate;
    [HideInInspector]
    public EventDelegate.Callback mainPageSpecialOfferUpdate;

    private long serverTime = 0;

    private delegate void Test();
    /// <summary>
    /// Intervals in seconds of accumulated Time.deltaTime; Update acts only on frames where the
    /// accumulator's Update returns true.
    /// </summary>
    private TimeAcc energyAcc = new TimeAcc(1.0f);
    private TimeAcc flushAcc = new TimeAcc(10.0f);

    protected void Start()
    {
        if (!isInit)
        {
            // Init runs before the achievement monitor begins, so the monitor starts with the
            // model already loaded.
            Init();
            if (AchivementMonitor.Instance != null)
            {
                AchivementMonitor.Instance.Begin();
            }
            isInit = true;
        }
    }

    void CareerTest()
    {
        int[] arr = new int[5];

        for (int i = 0; i < arr.Length - 1; ++i)
        {
            arr[arr.Length - 1]++; //实际记录次数
            arr[i]++;

            int mn = int.MaxValue;
            int second = int.MaxValue;

            for (int j = 0; j < arr.Length; ++j)
            {
            }
        }
    }

    void Update()
    {
        // The top bar is redrawn only when UpdateEnergy reports a change, but the three callbacks
        // fire on every tick.
        if (isInit && energyAcc.Update(Time.deltaTime))
        {
            if (model.UpdateEnergy())
            {
                PageManager.Instance.GetPage<PageTopBar>().Refresh();
            }
            if (energyWinUpdate != null)
            {
                energyWinUpdate();
            }
            if (specialOfferUpdate != null)
            {
                specialOfferUpdate();
            }
            if (mainPageSpecialOfferUpdate != null)
            {
                mainPageSpecialOfferUpdate();
            }
        }

        // Runs whether or not init has happened.
        if(flushAcc.Update(Time.deltaTime))
            DoodlePlatform.FlushNotify();

        // Debug keys work only inside a playing scene and only when the build is not using the
        // Android path.
        if (SceneSwitcher.Instance.IsPlayingScene && !PlatformInfo.IS_USE_ANDROID)
        {

            if (Input.GetKeyUp(KeyCode.W))
            {
                DebugPlayerWin();
            }
            if (Input.GetKeyUp(KeyCode.L))
            {
                DebugPlayerLose();
            }
            if (Input.GetKeyUp(KeyCode.F1))
            {
                // F1 sets the health of context1's player to 10, and F2 does the same for
                // context2.
                GameContext.Instance.context1.playerHealth.CurrentHealth = 10;
            }
            if (Input.GetKeyUp(KeyCode.F2))
            {
                GameContext.Instance.context2.playerHealth.CurrentHealth = 10;
            }
        }
        // GetKey is true on every frame the key is held, and the IsShow check stops the pause
        // dialog from being requested again while it is open. The pause also requires a started
        // match that is not over.
        if (Input.GetKey(KeyCode.P)
               && !PlatformInfo.IS_USE_ANDROID
               && SceneSwitcher.Instance.IsPlayingScene &&
               GameLoop.Instance.isGameStart && !GameLoop.Instance.isGameOver
               && !PageManager.Instance.GetPage<DialogPause>().IsShow)
        {
            PageManager.Instance.Pause(DialogPause.PauseType.InGame);
        }

        //Android Back
        if (BFTutorial.IsFinished && Input.GetKeyUp(KeyCode.Escape) && PageMain.canBack
            && !SceneSwitcher.Instance.IsPlayingScene)
        {
            // When a full-screen ad is showing, the back press only hides it and is consumed.
            if (DoodlePlatform.IsFullScreenShowing() || DoodlePlatform.IsFullScreenSmallIsShowing())
            {
                DoodlePlatform.HideAds();
                return;
            }

            // On the main page, back asks to quit. Elsewhere it goes back a page when the top bar
            // is visible or when the current page is a dialogue other than the pause dialog; in
            // any other case the press is ignored.
            if (PageManager.Instance.CurrentPage
                == PageManager.Instance.GetPage<PageMain>())
            {
                PageManager.Instance.Show<DialogQuitGame>();
            }
            else if (PageManager.Instance.GetPage<PageTopBar>().IsShow
                     || (PageManager.Instance.CurrentPage.pageType == PageType.Dialogue
                         && !(PageManager.Instance.CurrentPage is DialogPause)))
            {
                PageManager.Instance.Last();
            }
        }
    }

    /// <summary>
    /// Forces a loss by setting the enemy score to 2 and killing the context1 player. It also
    /// finishes the tutorial, so a debug result cannot leave the tutorial pending.
    /// </summary>
    public static void DebugPlayerLose()
    {
        GlobalData.Instance.enemyPoint = 2;
        GameContext.Instance.context1.playerHealth.InstantDead();

        Database.BFTutorial.Finish();
    }

    /// <summary>
    /// Mirror of DebugPlayerLose: sets the player score to 2, kills the context2 player and
    /// finishes the tutorial.
    /// </summary>
    public static void DebugPlayerWin()
    {
        GlobalData.Instance.playerPoint = 2;
        GameContext.Instance.context2.playerHealth.InstantDead();
        Database.BFTutorial.Finish();
    }

    void Init()
    {
        BFTemp.BackFromGame = BFTemp.BackFromGameMode.MainPage;
        //1. init model & data

        model = new BFModel();
        // model.Init runs only when NewUser returns false; otherwise the freshly constructed model
        // is used as is.
        if (false == model.NewUser())
        {
            model.Init();
        }

        if (BFStore.IsNeedRefresh)
        {
            BFStore.Refresh();
        }

        // Login time is recorded here except when both server time is enabled and the Android path
        // is active.
        if (!BFDailyBonus.IsUseServerTime || !PlatformInfo.IS_USE_ANDROID)
            BFDailyBonus.UpdateLoginTime(BFDailyBonus.CurrentTimeUtcSec());



        if (SdConfig.Instance == null)
        {
            jalriNor.Devs.Logger.D("SdConfig.Instance  null");
        }

        if (SdConfig.Instance.shTutorial == null)
        {
            jalriNor.Devs.Logger.D("SdConfig.Instance.shTutorial null");
        }

        // Example with 5 configured steps: a saved step of 4, the last index, is raised to 5,
        // which counts as finished. Any other unfinished step is rewound to the ResetStep of its
        // config entry, so an interrupted tutorial resumes from that configured point.
        int stepCount = SdConfig.Instance.shTutorial.Count();

        if (BFTutorial.Step == stepCount - 1)
            BFTutorial.Step = stepCount;

        if (BFTutorial.IsFinished == false)
        {
            BFTutorial.Step = SdConfig.Instance.shTutorial.GetBean(BFTutorial.Step).ResetStep;
        }


        DoodlePlatform.PullServerTime();
        DoodlePlatform.PullServerTime();
        DoodlePlatform.PullServerTime();
        DoodlePlatform.FlushNotify();
	}

    /// <summary>
    /// Flushes the model and pending notifications when the controller is destroyed, so in-memory
    /// changes are written out.
    /// </summary>
    void OnDestroy()
    {
        BFModel.flush();
        DoodlePlatform.FlushNotify();
    }

    #region Currency Operations
    /// <summary>
    /// Negative num spends and positive num earns. Example: with 50 silver, num -80 gives -30, so
    /// the shortfall dialog opens, false is returned and nothing changes. With num +20, the effect
    /// plays, silver becomes 70, the top bar refreshes and the gold sound plays.
    /// </summary>
    public bool ChangeSilver(int num, string flurry = "")
    {
        int result = BFWealth.Silver + num;
        if (result < 0)
        {
            PageManager.Instance.Show<DialogNotEnoughCurrency>(R.CurrencyType.Silver);
            return false;
        }
        PageManager.Instance.GetPage<PageEffect>().consume.ChangeSilver(num);
        BFWealth.Silver += num;
        PageManager.Instance.GetPage<PageTopBar>().Refresh();
        if (num > 0 && SoundManager.Instance != null)
            SoundManager.Instance.Play("sfx/fx_gold");
        return true;
    }

    /// <summary>
    /// Same rules as ChangeSilver, plus failListener, which is called after the shortfall dialog
    /// opens. Here the balance is updated before the consume effect runs.
    /// </summary>
    public bool ChangeGold(int num, EventDelegate.Callback failListener = null, string flurry = "")
    {
        int result = BFWealth.Gold + num;
        if (result < 0)
        {
            PageManager.Instance.Show<DialogNotEnoughCurrency>(R.CurrencyType.Gold);
            if (failListener != null)
                failListener();
            return false;
        }
        BFWealth.Gold += num;
        PageManager.Instance.GetPage<PageEffect>().consume.ChangeGold(num);
        PageManager.Instance.GetPage<PageTopBar>().Refresh();
        if (num > 0 && SoundManager.Instance != null)
            SoundManager.Instance.Play("sfx/fx_gold");
        return true;
    }

    public bool ChangeEnergy(int num)
    {
        // The range check is delegated to the energy manager. When it refuses, the refill dialog
        // opens instead and nothing else changes.
        if (model.EnergyManager.ChangeRemainNum(num))
        {
            PageManager.Instance.GetPage<PageEffect>().consume.ChangeEnergy(num);
            PageManager.Instance.GetPage<PageTopBar>().Refresh();
            return true;
        }
        else
        {
            PageManager.Instance.Show<DialogRefillEnergy>();
            return false;
        }
    }
    #endregion
}
