using UnityEngine;
using Game;
using player;

namespace Player
{
    /// <summary>
    /// the two fighters sparring behind the main menu: the player as saved against a random fighter, both steered by the AI;
    /// their blows do no damage.
    /// </summary>
    public class TrainPlayerContextAssemble : PlayerContextAssemble
    {
        protected override PlayerBean PlayerBean
        {
            get { return Database.BFPlayer.ToPlayerBean(); }
        }

        protected override PlayerBean EnemyBean
        {
            get { return SdConfig.Instance.shPlayer.GetFullRandomPlayer(); }
        }

        protected override IFightCallback NewFightCallback()
        {
            return new TrainFightCallback();
        }

        protected override AbsUFCBehaviorTree NewPlayerAI(GameObject go)
        {
            return go.AddComponent<AIBoxerBehaviorTree>();
        }
    }
}
