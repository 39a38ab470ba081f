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
            // The owned-look list is static and outlives the previous test, so it is cleared
            // before the model starts and the new fighter's looks come only from its own save.
            ForgetOwnedLooks();
            model = new BFModel();
            model.NewUser();
            model.Init();
        }

        /// BFProfile keeps the owned looks of the last saved game in memory: a new start of the game forgets them.
        protected static void ForgetOwnedLooks()
        {
            ((List<ProfileBean>)typeof(BFProfile).GetField("ownedProfileList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
    }
}
