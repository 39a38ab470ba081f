/*
 * Runs the seven-day login bonus dialog. Initiate first copies the atlases of all child sprites
 * into a static dictionary keyed by atlas name. It then registers a SlotManager that builds one
 * DailySlot per day, pairing child daily_dayN with config bean N-1. Slot 6 has a second reward,
 * with its own label, icon, tick and light. Claiming a slot grants its rewards, then saves the
 * claimed flag and an "id,num" string, so a claimed slot later redisplays what was actually
 * granted rather than the current config.
 */
using System.Collections.Generic;
using Database;
using Game;
using player;
using player.Util;
using player.Util.ngui;
using brinenor.ui;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
	public class DialogDailyBonus:brinenor.ui.AbsDialogPage
	{
		public DialogDailyBonus():
		base(brinenor.ui.UILife.Local, "dailypanel")
		{
		}

		protected override string ClosePath ()
		{
			return "daily_tanchuang/daily_close";
		}

		/// <summary>
		/// Static, so it counts Show calls across all instances; nothing in this file resets or
		/// reads it.
		/// </summary>
		public static int showNum = 0;

		public override void Show (params object[] parms)
		{
			base.Show (parms);
			showNum++;
			DoodlePlatform.ShowFeatureviewRect (DoodlePlatform.LAND_BOTTOM);
			// RefreshBonus recomputes icons only for slots not yet claimed. Claimed slots keep the
			// items stored when they were claimed.
			GetWidget<SlotManager> ().RefreshBonus ();
		}

		protected override void Initiate()
		{
			// This must run before the SlotManager is built, because each DailySlot constructor
			// already reads atlas["atlas1"] or atlas["icon2"]. A missing key would throw there.
			// Duplicate atlas names just overwrite the same entry.
			foreach (var comp in panelTrans.GetComponentsInChildren<UISprite>()) {
				atlas [comp.atlas.name] = comp.atlas;
			}
			RegisterWidget (new SlotManager (panelTrans));
		}

		private static Dictionary<string, UIAtlas> atlas = new Dictionary<string, UIAtlas> ();
		private class SlotManager:brinenor.ui.IWidget
		{
			private DailySlot[] slots = new DailySlot[7];
			public SlotManager(Transform panel)
			{
				for (int i = 0; i < 7; i++) {
					// The child names run from 1 to 7 while the bean index runs from 0 to 6; for
					// example, i = 0 pairs "daily_day1" with bean 0.
					slots [i] = new DailySlot (panel.Find (string.Format ("daily_day{0}", i+1)), SdConfig.Instance.shDailyBonus.GetBean (i));
				}
			}

			#region IWidget implementation

			public void OnPageShow ()
			{
				for (int i = 0; i < 7; i++) {
					slots [i].Refresh ();
				}
			}

			public void OnPageClose ()
			{
			}
			public void RefreshBonus()
			{
				for (int i = 0; i < 7; i++) {
					if (!BFDailyBonus.IsClaimed (i)) {
						slots [i].SetSlotBonusIcon ();
					}
				}
			}
			#endregion

			#region IWidget implementation

			public void Update ()
			{
			}

			#endregion
		}

		private class DailySlot
		{
			public DailySlot(Transform gp, DailyBonusBean bean)
			{
				this.gp = gp;
				this.bean = bean;

				lbDay = gp.FindComponent<UILabel> ("daily_day");
				lbNum [0] = gp.FindComponent<UILabel> ("daily_num");
				iconItem[0] = gp.FindComponent<UISprite> ("daily_item");
				claimedTick [0] = gp.Find("daily_gou2").gameObject;

				light [0] = gp.Find ("daily_img_light").gameObject;
				light [0].AddScaleTween (1.0f, 1.1f, 0.5f, UITweener.Style.PingPong);

				// Only slot 6 fills index 1 of these arrays. On every other slot index 1 stays
				// null, and Refresh tests for that null.
				if (bean.slot == 6) {
					lbNum [1] = gp.FindComponent<UILabel>("daily_num2");
					iconItem[1] = gp.FindComponent<UISprite>("daily_item2");
					claimedTick [1] = gp.Find("daily_gou3").gameObject;

					light [1] = gp.Find ("daily_img_light2").gameObject;
					light [1].AddScaleTween (1.0f, 1.1f, 0.5f, UITweener.Style.PingPong);
				}

				claimedMask = gp.Find ("daily_zhezhao").gameObject;
				claimedMask.GetComponentOrNew<BoxCollider> ();
				NGUITools.UpdateWidgetCollider (claimedMask);

				todayFrame = gp.Find ("daily_today_di").gameObject;

				btn = GameObjectHelper.AddButtonScriptInChild (gp, "daily_day_di", BtnClaim, GameObjectHelper.BtnType.Normal, false);

				SetSlotBonusIcon ();
			}

			public void SetSlotBonusIcon()
			{ 
				if (BFDailyBonus.IsClaimed (bean.slot)) {
					SetIconItemClaimed ();
				} else {
					SetIconItemUnClaimed ();
				}
			}

			private void SetIconItemClaimed()
			{
				// The stored string is the one BtnClaim wrote: "id,num", or "id,num,id,num" for
				// slot 6. For example, "gold,5" gives bonusID[0] = "gold" and bonusNum[0] = 5.
				// int.Parse throws if the count part is not a number.
				string items = BFDailyBonus.GetClaimedFormatItem (bean.slot);
				var itemParts = StringHelper.Split2StringTrim (items, ',');
				bonusID [0] = itemParts [0];
				bonusNum [0] = int.Parse (itemParts [1]);
				if (bean.slot == 6) {
					bonusID [1] = itemParts [2];
					bonusNum [1] = int.Parse (itemParts [3]);
				}

				DoSetIconItem ();
			}

			private void SetIconItemUnClaimed()
			{
				// Fills bonusID and bonusNum by ref from the config bean.
				SdConfig.Instance.shDailyBonus.GetBonus (bean, ref bonusID, ref bonusNum);

				DoSetIconItem ();
			}

			private void DoSetIconItem()
			{
				int targetLength = (bean.slot == 6? 2 : 1);
				for (int i = 0; i < targetLength; i++) {
					switch (bonusID [i]) {
					case "silver":
						// The atlas is switched only on slots 1 and 6; other slots keep the atlas
						// the prefab gave them. The sprite name appends bean.icon, so icon 2 gives
						// "coin2".
						if (bean.slot == 1 || bean.slot == 6) {
							iconItem[i].atlas = atlas ["atlas1"];
						}
						iconItem [i].spriteName = "coin" + bean.icon;
						break;
					case "gold":
						if (bean.slot == 1 || bean.slot == 6) {
							iconItem[i].atlas = atlas ["atlas1"];
						}
						iconItem [i].spriteName = "gold" + bean.icon;
						break;

					default:
						// Any other id counts as a profile item, and the id itself is the sprite
						// name in the icon2 atlas.
						iconItem[i].atlas = atlas["icon2"];
						iconItem [i].spriteName = bonusID [i];
						break;
					}
					lbNum [i].text = string.Format ("x {0}", bonusNum [i].ToString ());
				}
			}

			private void BtnClaim()
			{
				// A slot is claimable only when its index is below the consecutive-login count and
				// it is not yet claimed; with 3 login days, only slots 0 to 2 qualify.
				if (bean.slot < BFDailyBonus.NumConsecutiveLoginDay && !BFDailyBonus.IsClaimed (bean.slot)) {
					int targetLength = (bean.slot == 6? 2 : 1);

					for (int i = 0; i < targetLength; i++) {
						switch (bonusID [i]) {
						case "silver":
							BFController.Instance.ChangeSilver (bonusNum [i]);
							PageManager.Instance.GetPage<PageEffect> ().coinEffect.Siliver ();
							break;
						case "gold":
							BFController.Instance.ChangeGold (bonusNum [i]);
							PageManager.Instance.GetPage<PageEffect> ().coinEffect.Gold ();
							break;
						default:
							BFProfile.AddProfile (bonusID [i]);
							break;
						}
					}

					// The flag and the item string are saved after granting, in the same comma
					// format that SetIconItemClaimed parses.
					BFDailyBonus.SetIsClaimed (bean.slot, true);
					if (bean.slot != 6) {
						BFDailyBonus.SetClaimedFormatItem (bean.slot, string.Format ("{0},{1}", bonusID [0], bonusNum [0]));
					} else {
						BFDailyBonus.SetClaimedFormatItem (bean.slot, string.Format ("{0},{1},{2},{3}", bonusID [0], bonusNum [0], bonusID [1], bonusNum [1]));
					}
					Refresh ();
				}
			}

			public void Refresh()
			{
				gp.UIShow ();
				// The button starts disabled every refresh and is re-enabled only in the
				// reachable, unclaimed branch.
				btn.enabled = false;

				lbDay.color = lbNum[0].color = Color.white;
				if (lbNum [1] != null) {
					lbNum [1].color = Color.white;
				}

				// There are three states. Claimed shows gray text, the mask and the tick.
				// Reachable but unclaimed shows the highlight color and enables the button. Not
				// yet reached hides the frame, mask, tick and light and leaves the text white.
				if (bean.slot < BFDailyBonus.NumConsecutiveLoginDay) {
					if (BFDailyBonus.IsClaimed (bean.slot)) {
						todayFrame.active = false;
						claimedMask.active = claimedTick [0].active = true;
						GameObjectHelper.UIHide (light [0]);
						if (light [1] != null) {
							GameObjectHelper.UIHide (light [1]);
						}

						// Equal red, green and blue components make this a gray.
						lbDay.color = lbNum [0].color = new Color (0.4745098f, 0.4745098f, 0.4745098f);
						if (lbNum [1] != null) {
							lbNum [1].color = new Color (0.4745098f, 0.4745098f, 0.4745098f);
							claimedTick [1].active = true;
						}
					} else {
						
						lbDay.color = lbNum [0].color = new Color(0.99215686f, 0.74509805f,0.003921569f);
						btn.enabled = true;
						claimedMask.active = claimedTick [0].active = false;
						if (lbNum [1] != null) {
							lbNum [1].color = new Color (0.99215686f, 0.74509805f, 0.003921569f);
							claimedTick [1].active = false;
						}
					}
				} else {
					todayFrame.active = false;
					claimedMask.active = false;
					claimedTick [0].active = false;
					light [0].active = false;
					// claimedTick[1] exists only on slot 6, so it marks whether the second set of
					// objects is present.
					if (claimedTick [1] != null) {
						claimedTick [1].active = false;
						light [1].active = false;
					}
				}
			}

			private UILabel  lbDay;
			private UILabel[] lbNum = new UILabel[2];
			private UISprite[] iconItem = new UISprite[2];
			private GameObject[] claimedTick = new GameObject[2];
			private GameObject [] light = new GameObject[2];

			private GameObject claimedMask;
			private GameObject todayFrame;

			private DailyBonusBean bean;

			private string[] bonusID = new string[2];
			private int[] bonusNum = new int[2];
			private Transform gp;
			private UIButton btn;
		}
	}
}
