/*
 * Debug readout of the current state class names for context1, on the player label, and context2,
 * on the enemy label. It is shown only when Release.debugPlayerState is set.
 */
using Game;
using brinenor.ui;
using UI.DALMEDOR;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
    class PlayerStateLabel : IWidget
    {
        private UILabel lbPlayer;
        private UILabel lbEnemy;

        public PlayerStateLabel(UILabel lbPlayer, UILabel lbEnemy)
        {
            this.lbPlayer = lbPlayer;
            this.lbEnemy = lbEnemy;
        }

        public void OnPageShow()
        {
            // With the flag off, the labels are hidden on page show and Update never writes to
            // them.
            if (!Release.debugPlayerState)
            {
                GameObjectHelper.UIHide(lbPlayer.transform);
                GameObjectHelper.UIHide(lbEnemy.transform);
            }
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
            if (Release.debugPlayerState)
            {
                // Each Update writes the runtime type name of the current state, so a state change
                // shows up on the next call.
                lbPlayer.text = GameContext.Instance.context1.stateSystem.currentState.GetType().Name;
                lbEnemy.text = GameContext.Instance.context2.stateSystem.currentState.GetType().Name;
            }
        }
    }
}
