using UnityEngine;
using jalriNor.Unity;
using Game;
using player;

namespace Player
{
    /// <summary>
    /// the fighters of a match: the player as saved, steered by the player's gestures (the tree only moves it),
    /// against the chosen opponent and its AI; the match's fight callback counts the damage.
    /// </summary>
    public class MatchPlayerContextAssemble : PlayerContextAssemble
    {
        protected override bool IsPlayerFighting
        {
            get { return true; }
        }

        protected override PlayerBean PlayerBean
        {
            // the player is read from the save on each get, not kept.
            get { return Database.BFPlayer.ToPlayerBean(); }
        }

        protected override PlayerBean EnemyBean
        {
            get { return GlobalData.Instance.enemyChooseBean; }
        }

        protected override IFightCallback NewFightCallback()
        {
            return new MatchFightCallback();
        }

        protected override AbsUFCBehaviorTree NewPlayerAI(GameObject go)
        {
            // the player's tree only moves the fighter; its attacks come from the player's
            // gestures.
            return go.AddComponent<PlayerMoveBehaviorTree>();
        }
    }
}
