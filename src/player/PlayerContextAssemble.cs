/*
 * builds both fighters of a scene from one prefab and wires them to each other. Subclasses choose
 * the beans, the fight callback, whether context1 is the player's, and which behaviour tree steers
 * context1. AssemblePlayer stores both contexts and links their opponents, event handlers and
 * trees. Only after that does it start movement toward the other fighter and skills from the
 * beans.
 */
using UnityEngine;
using Game;
using player;

namespace Player
{
    /// <summary>
    /// puts a scene's two fighters together: their views at the start points, their beans, what their fight does,
    /// who steers them and whom they face. The player is context1, the opponent context2.
    /// </summary>
    public abstract class PlayerContextAssemble
    {
        public const string PlayerPrefab = "Prefabs/Player/player";

        /// <summary>
        /// whether context1 is the player's (a match) or both fighters are the AI's (sparring).
        /// </summary>
        protected abstract bool IsPlayerFighting { get; }
        protected abstract PlayerBean PlayerBean { get; }
        protected abstract PlayerBean EnemyBean { get; }
        protected abstract IFightCallback NewFightCallback();
        protected abstract AbsUFCBehaviorTree NewPlayerAI(GameObject go);

        public void AssemblePlayer()
        {
            GameContext game = GameContext.Instance;
            PlayerInitPosition initPosition = PlayerInitPosition.Instance;
            game.context1 = NewContext(initPosition.player1, PlayerBean, true);
            game.context2 = NewContext(initPosition.player2, EnemyBean, false);
            // the opponent links must be set before any state or callback reads context.opponent,
            // for example the attacker's skill lookup when damage is dealt.
            game.context1.opponent = game.context2;
            game.context2.opponent = game.context1;
            game.context1.eventHandler = new PlayerOutputEventHandler();
            game.context2.eventHandler = new AIOutputEventHandler();

            // context1 gets the subclass's tree, while context2 always gets the boxer AI tree.
            game.AIPlayer = NewPlayerAI(game.context1.gameObject);
            game.AIPlayer.context = game.context1;
            game.AIEnemy = game.context2.gameObject.AddComponent<AIBoxerBehaviorTree>();
            game.AIEnemy.context = game.context2;

            game.context1.movement.Init(game.context2.transform);
            game.context2.movement.Init(game.context1.transform);
            game.context1.playerSkills.InitSkill(game.context1.playerBean);
            game.context2.playerSkills.InitSkill(game.context2.playerBean);
        }

        private PlayerContext NewContext(Transform initPosition, PlayerBean bean, bool first)
        {
            GameObject go = GameObjectHelper.Initiate(PlayerPrefab);
            // the name is also the layer name that SetLayer applies, so the player and enemy
            // fighters sit on separate layers.
            go.name = first ? R.LayerName.player : R.LayerName.enemy;
            GameObjectHelper.SetPos2Rot(go.transform, initPosition);
            GameObjectHelper.SetLayer(go.transform, go.name, true);

            PlayerContext context = go.GetComponent<PlayerContext>();
            // true only for context1, and only when a player is fighting; in sparring both
            // contexts have it false.
            context.isPlayer = first && IsPlayerFighting;
            context.playerBean = bean;
            context.movement = go.GetComponent<PlayerMovement>();
            context.playerSkills = go.GetComponent<PlayerSkills>();
            context.playerSkills.context = context;
            context.playerController = go.GetComponentInChildren<PlayerController>();
            context.playerController.context = context;
            context.animatorController = go.GetComponentInChildren<AnimatorController>();
            context.stateSystem = go.GetComponent<PlayerStateSystem>();
            context.stateSystem.context = context;
            context.stateSystem.customFightCallbackImpl = NewFightCallback();
            // health is made after the skills component is found, because it takes that
            // component's AddStamina as a callback.
            context.playerHealth = new PlayerHealth(context, null, context.playerSkills.AddStamina);

            PlayerColliders colliders = go.GetComponentInChildren<PlayerColliders>();
            // each fighter's colliders look for the other fighter's tag while its own hit
            // colliders carry its own tag, so the two sets mirror each other.
            colliders.targetTag = first ? R.Tags.ColliderEnemy : R.Tags.ColliderPlayer;
            foreach (GameObject hitCollider in colliders.hitColliders)
            {
                hitCollider.tag = first ? R.Tags.ColliderPlayer : R.Tags.ColliderEnemy;
            }
            if (first)
            {
                // the player's own looks; an opponent's sheet row names none
                go.GetComponentInChildren<PlayerDecor>().SetAll(bean);
            }
            return context;
        }
    }
}
