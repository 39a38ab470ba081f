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
        /// <summary>
        /// neither fighter is the player's; both are steered by the AI.
        /// </summary>
        protected override bool IsPlayerFighting
        {
            get { return false; }
        }

        protected override PlayerBean PlayerBean
        {
            get { return Database.BFPlayer.ToPlayerBean(); }
        }

        protected override PlayerBean EnemyBean
        {
            // a new random opponent is made on each get.
            get { return SdConfig.Instance.shPlayer.GetFullRandomPlayer(); }
        }

        protected override IFightCallback NewFightCallback()
        {
            return new TrainFightCallback();
        }

        /// <summary>
        /// back on the main menu: the two fighters stand at their start points again and spar.
        /// </summary>
        public void OnFinished()
        {
            GameContext game = GameContext.Instance;
            PlayerInitPosition initPosition = PlayerInitPosition.Instance;
            // the fighters go back to their start points before their models reset and movement is
            // enabled again.
            GameObjectHelper.SetPos2Rot(game.context1.transform, initPosition.player1);
            GameObjectHelper.SetPos2Rot(game.context2.transform, initPosition.player2);
            game.ResetModelPosition();
            game.context1.movement.isEnable = true;
            game.context2.movement.isEnable = true;
            // the round counts as started again, so the sparring carries on.
            GameLoop.Instance.isGameStart = true;
        }

        protected override AbsUFCBehaviorTree NewPlayerAI(GameObject go)
        {
            // in sparring context1 gets the opponent's fighting tree, not the move-only one.
            return go.AddComponent<AIBoxerBehaviorTree>();
        }
    }
}
