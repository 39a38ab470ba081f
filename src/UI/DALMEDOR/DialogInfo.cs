/*
 * A global dialog for editing the player's name and nation. NameManager loads BFPlayer.playerName
 * into the input on show and writes it back in Close, after base.Close. NationsManager collects
 * the flag items found under Table. On show it puts the player's current nation first, lists the
 * other configured nations after it, hides the leftover items and ticks the first one. Clicking a
 * flag writes BFPlayer.country at once. After the show animation, a coroutine keeps resetting the
 * scroll view for a few frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Unity;
using player;
using System;
using brinenor.ui;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
	/// <summary>
	/// Dialog info.
	/// </summary>
	public class DialogInfo : AbsDialogPage
	{
		public DialogInfo () :
			base (UILife.Global, "information1panel")
		{
			openAnimation = false;
		}

		protected override string ClosePath ()
		{
			return "information1_tanchuang/information1_close";
		}

		private NationsManager nationsManager;

		protected override void Initiate ()
		{
			nationsManager = RegisterWidget (new NationsManager(panelTrans.Find ("information1_nation/information1_name_di/Scroll View")));
			RegisterWidget (new NameManager(panelTrans.Find ("information1_name")));
		}

		public override void Show (params object[] parms)
		{
			base.Show (parms);
            DoodlePlatform.ShowFeatureviewRect (DoodlePlatform.LAND_BOTTOM);
		}

		protected override void OnShowAnimationFinished ()
		{
			Handler.Instance.StartCoroutineWrapper (ResetNationScrollView());
		}

		private IEnumerator ResetNationScrollView()
		{
			// Each pass yields first, so the scroll view is reset once per frame on the next ten
			// frames.
			for (int i = 0; i < 10; i++) {
				yield return null;
				nationsManager.OnShowAnimationFinished ();
			}
		}

		public override void Close ()
		{
			base.Close ();
			// An empty input keeps the old name, but the top bar is refreshed either way.
			GetWidget<NameManager> ().EnsureChangeName ();
		}

		/// <summary>
		/// Name manager.
		/// </summary>
		class NameManager:IWidget
		{
			private UIInput input;
			private BoxCollider collider;

			public NameManager (Transform gp)
			{
				input = gp.GetComponentInChildren<UIInput> ();
				// The name entered in the input is limited to 16 characters.
				input.characterLimit = 16;
				gp.AddButtonScriptInChild ("information1_pen", () => {
					EnableInput ();
				});

				collider = gp.FindComponent<BoxCollider> ("information1_name_di");
			}

			private void EnableInput ()
			{
				input.isSelected = true;
			}

			public void EnsureChangeName ()
			{
				if (input.value.Length > 0) {
					Database.BFPlayer.playerName = input.value;
				}
				PageManager.Instance.GetPage<PageTopBar> ().Refresh ();
			}

			public void OnPageShow ()
			{
				input.value = Database.BFPlayer.playerName;
			}

			public void OnPageClose ()
			{
			}

			public void Update ()
			{
			}
		}
		/// <summary>
		/// Nations manager.
		/// </summary>
		class NationsManager:IWidget
		{
			private UIScrollView scrollView;
			private UITable table;
			private List<NationItem> items = new List<NationItem> ();

			public NationsManager (Transform gp)
			{
				scrollView = gp.GetComponentInChildren<UIScrollView> ();
				table = gp.GetComponentInChildren<UITable> ();
				for (int i = 0; i < 100; i++) {
					// The names are zero-padded, so i = 7 looks up "Table/07". Missing children
					// are skipped, which means a list position need not match the child number.
					var item = gp.Find (string.Format ("Table/{0:D2}", i));
					if (item == null) {
						continue;
					}
					items.Add (new NationItem (item, UnChooseAll));
				}
			}

			// 反选所有
			private void UnChooseAll ()
			{
				for (int i = 0; i < items.Count; i++) {
					items [i].Unchoose ();
				}
			}

			public void OnPageShow ()
			{
				// Item 0 always shows the player's current nation.
				items [0].Set (SdConfig.Instance.shNations.GetNation (Database.BFPlayer.country));

				int i;
				int j = 1;
				// j counts the filled items. The loop stops when either the beans or the items run
				// out, and it skips the current nation so it is not listed twice. With 5 beans,
				// the player in one of them and 10 items, items 1 to 4 are filled and items 5 to 9
				// are hidden.
				for (i = 0; i < SdConfig.Instance.shNations.ListBean.Count && j < items.Count; i++) {
					var bean = SdConfig.Instance.shNations.ListBean [i];
					if (bean.name != Database.BFPlayer.country) {
						items [j++].Set (bean);
					}
				}
				for (i = j; i < items.Count; i++) {
					items [i].Hide ();
				}

				UnChooseAll ();
				items [0].Choose ();

				scrollView.Reset ();
			}

			public void OnShowAnimationFinished()
			{
				scrollView.Reset ();
			}

			public void OnPageClose ()
			{
			}

			public void Update ()
			{
			}

			#region 对象成员

			private class NationItem
			{
				private Transform gp;
				private UISprite iconFlag;
				private GameObject tick;
				private UIButton btn;
				private NationBean bean;

				public NationItem (Transform gp, Action unchooseAll)
				{
					this.gp = gp;
					iconFlag = gp.FindComponent<UISprite> ("flag");
					tick = gp.Find ("flag/tick").gameObject;
					// The tick is placed one depth above the item's widget so that it draws over
					// the flag.
					tick.GetComponent<UIWidget> ().depth = gp.GetComponent<UIWidget> ().depth + 1;
					btn = GameObjectHelper.AddButtonScript (gp.gameObject, ()=>{
						unchooseAll();
						Choose();
						// The nation is saved on click, while the name is saved only on Close.
						Database.BFPlayer.country = bean.name;
					});
				}

				public void Set(NationBean bean)
				{
					this.bean = bean;
					iconFlag.SetSpriteName (bean.name);
					// Every button state uses the flag sprite, so NGUI does not swap the image on
					// hover, press or disable.
					btn.normalSprite = btn.hoverSprite = btn.disabledSprite = btn.pressedSprite = iconFlag.spriteName;
				}

				public void Hide ()
				{
					gp.UIHide ();
				}

				public void Unchoose ()
				{
					tick.UIHide ();
				}

				public void Choose ()
				{
					tick.UIShow ();
				}
			}

			#endregion
		}
	}
}
