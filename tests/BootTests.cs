/*
 * Drives the game as a player would. Most tests start the host as a separate dotnet process on
 * this test's data directory, type commands into its standard input and check the text of the last
 * `screen` it printed. A few start Host.Program in this process and inspect pages and components
 * directly. Two Boot calls in one test share the data directory, so the second run starts on what
 * the first one saved. The scene field, when set before Boot, is passed to the host as its scene.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// The start as a player meets it: a run of the host, typed commands in, the screen read back.
    public class BootTests : GameTest
    {
        /// <summary>
        /// Null unless a test sets it before calling Boot; only when set does Boot add the --scene
        /// pair.
        /// </summary>
        string scene;

        /// <summary>
        /// Starts one host run, feeds it the commands and returns everything it printed. The data
        /// directory is GameTest's, one per test, so a later call in the same test starts on what
        /// an earlier one saved.
        /// </summary>
        string Boot(params string[] commands)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(dataDir);
            if (scene != null) start.ArgumentList.Add("--scene");
            if (scene != null) start.ArgumentList.Add(scene);
            using (Process host = Process.Start(start))
            {
                // Commands go one per line and a final quit is appended so the host ends on its
                // own; e.g. Boot("wait 5", "screen") writes "wait 5\nscreen\nquit\n".
                host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                host.StandardInput.Close();
                // Reading all output before waiting for exit keeps the host from blocking on a
                // full output pipe while the test waits on it.
                string output = host.StandardOutput.ReadToEnd();
                // Fails the test if the host has not exited within 60 seconds.
                Assert.True(host.WaitForExit(60000));
                return output;
            }
        }

        /// What the last `screen` printed.
        static string LastScreen(string output)
        {
            // Cuts from the last echo of "> screen" to the end, so only the final dump and
            // anything after it is checked. With no "> screen" in the output, LastIndexOf gives -1
            // and Substring throws.
            return output.Substring(output.LastIndexOf("> screen", StringComparison.Ordinal));
        }

        [Fact]
        public void FirstBootPlaysTheIntroThenTheMenuShowsTheSavedGame()
        {
            string intro = LastScreen(Boot("wait 5", "screen"));
            // The newline after the path matches the panel's own line, not just a deeper path that
            // starts with it.
            Assert.Contains("Camera/NormalRoot/skippanel\n", intro);
            Assert.DoesNotContain("mainpanel", intro);

            string menu = LastScreen(Boot("wait 5", "tap Camera/NormalRoot/skippanel/lb_skip", "wait 2", "screen"));
            Assert.Contains("Camera/NormalRoot/mainpanel\n", menu);
            Assert.DoesNotContain("skippanel", menu);
            Assert.Contains("main_silver_num  UILabel=1000", menu);
            // The trailing newline pins the whole value, so "10" does not also match a label
            // reading "100".
            Assert.Contains("main_gold_num  UILabel=10\n", menu);
            Assert.Contains("main_st_num  UILabel=10/10", menu);
            Assert.DoesNotContain("Exception", menu);
        }

        [Fact]
        public void FirstBootsIntroEndsByItselfInTheMenu()
        {
            // No tap at all: within fifteen seconds the intro has to hand over to the main panel
            // by itself.
            string menu = LastScreen(Boot("wait 15", "screen"));
            Assert.Contains("Camera/NormalRoot/mainpanel\n", menu);
            Assert.DoesNotContain("skippanel", menu);
        }

        [Fact]
        public void NextBootShowsWhatTheLastOneSaved()
        {
            const string power = "tap Camera/NormalRoot/gyplaypanel/gyplay_detail/gyplay_power/gyplay_buy/gyplay_btn_red";
            // First run: skip the intro, open the gym and buy power once. Against the 1000 silver
            // the first test sees on a new menu, 800 left means the buy cost 200.
            string gym = LastScreen(Boot("wait 5", "tap Camera/NormalRoot/skippanel/lb_skip", "wait 2",
                "tap Camera/NormalRoot/mainpanel/main_down/main_gympanel/main_di", "wait 1", power, "wait 1", "screen"));
            Assert.Contains("main_silver_num  UILabel=800", gym);
            Assert.Contains("gyplay_power/gyplay_jindu/gyplay_100  UILabel=110", gym);

            // A new host process on the same data: the 800 can only come from the save the run
            // above wrote.
            string menu = LastScreen(Boot("wait 5", "tap Camera/NormalRoot/skippanel/lb_skip", "wait 2", "screen"));
            Assert.Contains("Camera/NormalRoot/mainpanel\n", menu);
            Assert.Contains("main_silver_num  UILabel=800", menu);
        }

        [Fact]
        public void NewPlayersCareerCardsShowOnlyWhatTheirStateSays()
        {
            string career = LastScreen(Boot("wait 5", "tap Camera/NormalRoot/skippanel/lb_skip", "wait 2",
                "tap Camera/NormalRoot/mainpanel/main_down/main_careerpanel/main_di", "wait 2", "screen"));
            // The label's whole text is matched, its colour markup included.
            Assert.Contains("Table/00/item/lb_champion  UILabel=[ffd300]1/4[-] QUALIFYING", career);
            Assert.Contains("Table/00/item/champion_ship/btn_leaderboard", career);
            // Only the first career row shows its championship parts; the rows after it must not
            // carry them.
            Assert.DoesNotContain("Table/01/item/champion_ship", career);
            Assert.DoesNotContain("Table/02/item/vs_name", career);
            Assert.DoesNotContain("btn_reward", career);
            // The tutor page waits for the tutorial fight: none of its steps' widgets stand on the menu.
            Assert.DoesNotContain("tutor/gesture", career);
        }

        [Fact]
        public void AchievementFinishedOnTheMenuPopsUpAndDotsTheTrophy()
        {
            // Clears the controller's init flag so Host.Program.Start initialises it again for
            // this test's player, as this test runs the game inside the test process.
            BFController.isInit = false;
            Host.Program.Start();
            // The same skip-the-intro commands Boot would type, run in-process one at a time.
            foreach (string command in new[] { "wait 5", "tap Camera/NormalRoot/skippanel/lb_skip", "wait 2" }) Host.Program.Run(command);
            // Five seconds short of WARMING UP's ten minutes on the menu.
            Database.BFAchievement.SetParm(1, 595);
            UI.DALMEDOR.PageAchivePopup popup = brinenor.ui.PageManager.Instance.GetPage<UI.DALMEDOR.PageAchivePopup>();
            // Up to 12 seconds for the popup, room enough after the five seconds still needed.
            Assert.True(RunUntil(() => popup.IsShow, 12f));
            Assert.Equal("WARMING UP", popup.panelTrans.FindComponent<UILabel>("achievement_popup_win3matches33").text);
            Transform topBar = brinenor.ui.PageManager.Instance.GetPage<brinenor.ui.PageTopBar>().panelTrans;
            Assert.True(topBar.Find("main_achievement/main_red_cion").gameObject.activeInHierarchy);
            // It slides in (0.8 s), stays 1.5 s and fades out over 1 s.
            EngineLoop.Run(2f);
            Assert.True(popup.panelTrans.gameObject.activeInHierarchy);
            EngineLoop.Run(1.5f);
            Assert.False(popup.panelTrans.gameObject.activeInHierarchy);
        }

        [Fact]
        public void TheIntroRollCallsItsEndOnceHoweverOftenTheGameIsEntered()
        {
            BFController.isInit = false;
            Host.Program.Start();
            Host.Program.Run("wait 1");
            MainPageContext context = MainPageContext.Instance;
            // Called twice: the roll clip must still carry exactly one OnCamAnimatorFinished
            // event, so the second call must not add another.
            context.PrepareEnterGameCamMove();
            context.PrepareEnterGameCamMove();
            AnimationClip roll = Array.Find(context.animatorEnterCam.runtimeAnimatorController.animationClips, c => c.name == "roll");
            Assert.Single(roll.events, e => e.functionName == "OnCamAnimatorFinished");
        }

        [Fact]
        public void NotificationsTurnedOffInTheSettingsAreTurnedOffOnThePlatform()
        {
            // The top bar's back button opens the settings popup, where the notification switch is
            // tapped once; the eleven seconds after cover at least one ten-second hand-over.
            string output = Boot("wait 5", "tap Camera/NormalRoot/skippanel/lb_skip", "wait 2", "tap Camera/FixedRoot/topbar/main_topbar_backpanel/main_topbar_backbutton",
                "wait 1", "tap Camera/PopupRoot/settingpanel/setting_notifi/setting_fangkuai", "wait 11");
            // The game hands its notifications to the platform every ten seconds: after the tap, with the switch off.
            Assert.Contains("notifications: off", output.Substring(output.IndexOf("setting_fangkuai", StringComparison.Ordinal)));
        }

        [Fact]
        public void TheNameTypedInTheInfoDialogNamesTheFighterOnTheTopBar()
        {
            const string info = "Camera/FixedRoot/information1panel/";
            // Opens the info dialog from the top bar's flag, types the name into its input and
            // closes the dialog before the screen dump.
            string menu = LastScreen(Boot("wait 5", "tap Camera/NormalRoot/skippanel/lb_skip", "wait 2", "tap Camera/FixedRoot/topbar/main_flag", "wait 1",
                "type " + info + "information1_name/information1_input Rocky", "tap " + info + "information1_tanchuang/information1_close", "wait 1", "screen"));
            Assert.DoesNotContain("information1panel", menu);
            Assert.Contains("topbar/main_flag/main_name  UILabel=Rocky", menu);
        }

        [Fact]
        public void TheAnimationTestSceneHandsTheSkillsToThePlayersFighter()
        {
            scene = "AnimationTest";
            const string panel = "tap Camera/PopupRoot/test_animation_panel/";
            // Twenty seconds for the scene to come up, then one dump before the skills, one after
            // ragepunch1 and one after clinch_1.
            string output = Boot("wait 20", "screen", panel + "ragepunch1", "wait 3", "screen", panel + "clinch_1", "wait 1", "screen");
            // Splitting on the echo gives four pieces: screens[0] is what came before the first
            // dump, screens[1] to screens[3] the three dumps in order.
            string[] screens = output.Split("> screen");
            // Reads the opponent's health from a dump; with no match the group's value is empty
            // and int.Parse throws.
            Func<int, int> enemyHp = i => int.Parse(Regex.Match(screens[i], @"gameplay_right/gameplay_hpl/gameplay_num  UILabel=(\d+)").Groups[1].Value);
            Assert.Contains("test_animation_panel/clinch_1", screens[1]);
            // The rage punch must have taken health off the opponent between the first two dumps.
            Assert.True(enemyHp(2) < enemyHp(1));
            Assert.Contains("gameplay_baoshuai/slider", screens[3]);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
