using brinenor.scene;
using Database;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// The start as a player meets it: typed commands through the host.
    public class BootTests : GameTest
    {
        const string Ui = "UI Root/Camera/";

        static bool Shown(string path)
        {
            GameObject go = GameObject.Find(Ui + path);
            return go != null && go.activeInHierarchy;
        }

        static string Label(string path)
        {
            return GameObject.Find(Ui + path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void BootReachesTheMenuWithTheSavedGameAndComingBackSkipsTheIntro()
        {
            Program.Start();
            Program.Run("wait 5");
            Assert.True(Shown("NormalRoot/skippanel"));
            Assert.False(Shown("NormalRoot/mainpanel"));

            Program.Run("tap Camera/NormalRoot/skippanel/lb_skip");
            Program.Run("wait 2");
            Assert.False(Shown("NormalRoot/skippanel"));
            Assert.True(Shown("NormalRoot/mainpanel"));
            Assert.Equal("1000", Label("FixedRoot/topbar/main_silverbar/main_silver_num"));
            Assert.Equal("10", Label("FixedRoot/topbar/main_goldbar/main_gold_num"));
            Assert.Equal("10/10", Label("FixedRoot/topbar/main_stbar/main_st_num"));
            Assert.Equal(BFPlayer.playerName, Label("FixedRoot/topbar/main_flag/main_name"));

            // Back to the menu scene (as after a fight): the saved game shows and the intro is not played again.
            BFWealth.Silver = 2500;
            jalriNor.Unity.GlobalSingletonScript<SceneSwitcher>.Instance.EnterScene(SceneName.Main);
            Program.Run("wait 5");
            Assert.False(Shown("NormalRoot/skippanel"));
            Assert.True(Shown("NormalRoot/mainpanel"));
            Assert.Equal("2500", Label("FixedRoot/topbar/main_silverbar/main_silver_num"));
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
