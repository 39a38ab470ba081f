/*
 * Tutorial start page whose single button signals "continue" and then picks a random quick-play
 * enemy, resets level data and enters the Playing scene.
 */
using brinenor.scene;
using jalriNor.Unity;

namespace UI.DALMEDOR {
	public class PageTutorStart : brinenor.ui.AbsFullScreenPage {
		public PageTutorStart() : base(brinenor.ui.UILife.Local, true, "tutor_start") {
			panel.depth = 100;
		}

		protected override void Initiate() {
			InitButton("dialogue/tutor_button", BtnContinue, GameObjectHelper.BtnType.Normal);
		}

		private void BtnContinue() {
			TutorialManager.Instance.Signal("continue");

			// Runs before ResetLevelData, which reads enemyChooseBean.
			PageQuickPlay.SetQuickPlayRandomEnemy();
			Game.GlobalData.Instance.ResetLevelData(1, 1200, Game.GlobalData.Instance.enemyChooseBean, true);
			SceneSwitcher.Instance.EnterScene("Playing");
		}
	}
}
