using System.Collections.Generic;
using System.Reflection;
using Database;

namespace Tests
{
    /// A fresh saved game over the shipped data sheets: the model made and set up as a new fighter.
    public abstract class SavedGameTest : GameTest
    {
        protected readonly SdConfig config;
        protected readonly BFModel model;

        protected SavedGameTest()
        {
            config = SdConfig.Instance;
            config.Init();
            // BFProfile keeps the owned looks of the last saved game in memory: forget them with that game.
            ((List<ProfileBean>)typeof(BFProfile).GetField("ownedProfileList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            model = new BFModel();
            model.NewUser();
            model.Init();
        }
    }
}
