/*
 * Drives the tutorial overlay page. Initiate stores the gesture and tip objects under fixed keys
 * in cachedWidgets, wires the quick-play button and registers the dialogue widgets. Callers then
 * use those keys with ShowUI and SetGestureGreen, and pass label text to ShowTipsDesc. Each
 * dialogue's button hides the dialogue, resumes the game loop and sends "continue" to
 * TutorialManager.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR {
	public class PageTutor : brinenor.ui.AbsAnchorPage {
		private UILabel lbDesc;
		private Transform gpDesc;
		private Dictionary<string, GameObject> cachedWidgets = new Dictionary<string, GameObject>();
		public PageTutor() : base(brinenor.ui.UILife.Global,"tutor") {
			// A very high panel depth makes this overlay sort above panels that have lower depths.
			panel.depth = 1000000;
		}
		protected override void Initiate() {
			lbDesc = panelTrans.FindComponent<UILabel>("gp_desc/lb_text");
			gpDesc = panelTrans.Find("gp_desc");
			// These keys are the only names that ShowUI and SetGestureGreen accept; any other name
			// throws KeyNotFoundException.
			cachedWidgets["tap"] = panelTrans.Find("gesture/tutor_tap").gameObject;
			cachedWidgets["swipe_right"] = panelTrans.Find("gesture/tutor_right").gameObject;
			cachedWidgets["swipe_down"] = panelTrans.Find("gesture/tutor_down").gameObject;
			cachedWidgets["swipe_up"] = panelTrans.Find("gesture/tutor_up").gameObject;
			cachedWidgets["swipe_left"] = panelTrans.Find("gesture/tutor_left").gameObject;
			cachedWidgets["tip_defence"] = panelTrans.Find("icon_tip/tip_defence").gameObject;
			cachedWidgets["tip_skill"] = panelTrans.Find("icon_tip/tip_normal_skill").gameObject;
			cachedWidgets["tip_clinch"] = panelTrans.Find("icon_tip/tip_clinch").gameObject;
			cachedWidgets["dodge_fight_back"] = panelTrans.Find("icon_tip/dodge_fight_back").gameObject;
			cachedWidgets["walk_right"] = panelTrans.Find("icon_tip/walk_right").gameObject;
			cachedWidgets["walk_left"] = panelTrans.Find("icon_tip/walk_left").gameObject;
			cachedWidgets["tip_ground_1"] = panelTrans.Find("icon_tip/tip_ground_1").gameObject;
			cachedWidgets["tip_ground_2"] = panelTrans.Find("icon_tip/tip_ground_2").gameObject;
			cachedWidgets["btn_quick_play"] = panelTrans.Find("btn_quick_play").gameObject;

			GameObjectHelper.AddButtonScriptInChild(panelTrans, "btn_quick_play/main_quick_playpanel/main_quick_playbutton", 
				BtnQuickPlay, GameObjectHelper.BtnType.Normal);

			RegisterWidget(new DodgeDialogue(panelTrans.Find("dialogue_dodge")));
			RegisterWidget(new HPMPDialogue(panelTrans.Find("dialogue_hp_mp")));
			RegisterWidget(new TutorDialogue(panelTrans.Find("dialogue_common")));
			RegisterWidget(new TryClinchDialogue(panelTrans.Find("dialogue_clinch")));
			RegisterWidget(new MoveDialogue(panelTrans.Find("dialogue_move")));
		}
		private void BtnQuickPlay() {
			PageMain.BtnQuickPlay();
		}
		public override void Show(params object[] parms) {
			base.Show(parms);
			GameObjectHelper.UIHide(GameObject);
			GameObject.SetActive(true);
		}

		public void ShowUI(string name) {
			GameObjectHelper.UIShow(cachedWidgets[name]);
		}

		public void SetGestureGreen(string name) {
			var sprite = cachedWidgets[name].GetComponent<UISprite>();
			var spriteName = sprite.spriteName;
			// Cuts the last five characters, which covers "gray" plus one separator, so "tap_gray"
			// becomes "tap"; names without the suffix are left as they are.
			if (spriteName.EndsWith("gray"))
				sprite.spriteName = spriteName.Substring(0, spriteName.Length - 5);
		}

		public void ShowTipsDesc(string text) {
			// Surrounding whitespace is trimmed before the text is shown, and the label and its
			// group are then both shown.
			lbDesc.text = text.Trim();
			GameObjectHelper.UIShow(lbDesc.gameObject);
			GameObjectHelper.UIShow(gpDesc);
		}

		//布阵教学需要
		public class MoveDialogue : TryClinchDialogue {
			/// <summary>
			/// MoveDialogue, DodgeDialogue and HPMPDialogue add nothing of their own; each only
			/// reuses TryClinchDialogue on a different transform.
			/// </summary>
			public MoveDialogue(Transform gp) : base(gp) {

			}
		}

		//闪避教学需要
		public class DodgeDialogue : TryClinchDialogue {
			public DodgeDialogue(Transform gp) : base(gp) {
			}
		}

		public class HPMPDialogue : TryClinchDialogue {
			public HPMPDialogue(Transform gp) : base(gp) {
			}
		}

		/// <summary>
		/// 试试擒拿首次出现的对话框
		/// </summary>
		public class TryClinchDialogue : brinenor.ui.IWidget {
			private Transform gp;
			public TryClinchDialogue(Transform gp) {
				this.gp = gp;
				// Undoes ShowDialogue by hiding the group and resuming the paused loop, then
				// signals the tutorial to advance.
				GameObjectHelper.AddButtonScriptInChild(gp, "tutor_button", () => {
					OnPageShow();
					Game.GameLoop.Instance.Resume();
					TutorialManager.Instance.Signal("continue");
				}, GameObjectHelper.BtnType.Normal);
			}

			public void ShowDialogue() {
				GameObjectHelper.UIShow(gp);
				// The game loop stays paused until this dialogue's button resumes it.
				Game.GameLoop.Instance.Pause();
			}

			public void OnPageShow() {
				GameObjectHelper.UIHide(gp);
			}

			public void OnPageClose() {

			}

			public void Update() {

			}
		}


		public class TutorDialogue : brinenor.ui.IWidget {
			private Transform gp;
			private UILabel lbContent;
			public TutorDialogue(Transform gp) {
				this.gp = gp;
				lbContent = gp.FindComponent<UILabel>("lb_content");
				GameObjectHelper.AddButtonScriptInChild(gp, "tutor_button", BtnContinue, GameObjectHelper.BtnType.Normal);
			}

			public void BtnContinue() {
				// Resumes the loop, hides the dialogue and signals the tutorial, in the same steps
				// as the TryClinchDialogue button.
				Game.GameLoop.Instance.Resume();
				OnPageShow();
				TutorialManager.Instance.Signal("continue");
			}

			/// <summary>
			/// Sets the text from bean.Text and shows the group, but unlike
			/// TryClinchDialogue.ShowDialogue it does not pause the game loop.
			/// </summary>
			public void ShowDialogue(TutorialBean bean) {
				lbContent.text = bean.Text;
				GameObjectHelper.UIShow(gp);
			}

			/// <summary>
			/// BtnContinue also calls this to hide the group.
			/// </summary>
			public void OnPageShow() {
				GameObjectHelper.UIHide(gp);
			}

			public void OnPageClose() {

			}

			public void Update() {

			}
		}
	}
}
