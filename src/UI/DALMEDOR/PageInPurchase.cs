/*
 * Runs the in-app purchase shop with a gold tab and a silver tab, each holding six buy buttons
 * that pass a product index to DoodlePlatform.Purchase. Gold buttons send indexes 0 to 5 and
 * silver buttons send 6 to 11, so one index addresses the shared dollarNum table while goldNum or
 * silverNum are addressed by that index minus the tab offset. Show subscribes both success
 * handlers to the single purchase-success callback, each handler acts only on indexes in its own
 * range, and Close clears the callback. The tab buttons swap which group is visible and which
 * label is highlighted.
 */
using UnityEngine;
using player.Util;
using jalriNor.Unity.GameObjects;
using jalriNor.Unity;
using yX.Cs;
using player.Util.ngui;
using yX.Async;

using brinenor.scene;
using brinenor.ui;
using Game;


namespace UI.DALMEDOR
{
	public class PageInPurchase: AbsFullScreenPage {

		public PageInPurchase() : base(UILife.Local, true, "shoppanel") {}

		/// <summary>
		/// Amounts granted per pack, in button order shop_1 to shop_6 within a tab; silver button 3
		/// (slot 2) gives 30000.
		/// </summary>
		public static  int[] silverNum = { 5000, 13000, 30000, 65000, 170000, 350000 };
		public static  int[] goldNum = { 50, 130, 300, 650, 1700, 3500 };

		static private string[] purchaseIDs = {
			"gold_199", "gold_499",  "gold_999", "gold_1999", "gold_4999", "gold_9999", 
			"cash_199", "cash_499",  "cash_999", "cash_1999", "cash_4999", "cash_9999",
			"special_499"
			
		};

		/// <summary>
		/// Price strings indexed by the full product index: 0-5 for gold, 6-11 for silver, and 12
		/// for the last entry.
		/// </summary>
		public static string[] dollarNum = {
			"1.99", "4.99",  "9.99", "19.99", "49.99", "99.99", 
			"1.99", "4.99",  "9.99", "19.99", "49.99", "99.99", 
			"4.99"
		};

		protected override void Initiate () {
			goldManager = new GoldManager(panelTrans.Find("shop_gold"), this);
			silverManager = new SilverManager(panelTrans.Find("shop_coin"), this);

			lbSilver = panelTrans.FindComponent<UILabel>("shop_button/shop_training/skill_training");
			lbGold = panelTrans.FindComponent<UILabel>("shop_button/skill_gold/skill_skill");
			btnGold = panelTrans.AddButtonScriptInChild("shop_button/skill_gold/skill_btn_gray", BtnGold, GameObjectHelper.BtnType.Normal, false);
			btnSilver = panelTrans.AddButtonScriptInChild("shop_button/shop_training/skill_btn_gray", BtnSilver, GameObjectHelper.BtnType.Normal, false);
		}

		private GoldManager goldManager;
		private SilverManager silverManager;
		/// <summary>
		/// Tab chosen at Show: 1 opens silver and 2 opens gold; it keeps its last value when Show
		/// gets no parameters.
		/// </summary>
		int currencyType;


		private class GoldManager : IWidget {
			public GoldManager(Transform group, PageInPurchase page) {
				this.group = group;
				for (int i = 0; i < 3; i++) {
					// Copying the loop variable gives each click handler its own index; capturing
					// i directly would make every button see the final loop value.
					int idx = i;
					group.AddButtonScriptInChild( "shop_up/shop_" + (i + 1), ()=> page.BuyGold(idx));
				}

				for (int i = 3; i < 6; i++) {
					int idx = i;
					group.AddButtonScriptInChild("shop_down/shop_" + (i + 1), () => page.BuyGold(idx));
				}
			}

			public void OnPageShow() {
				group.UIShow();
			}

			public void OnPageClose() {
				group.UIHide();
			}

			private Transform group;


			public void Update() {
			}
		}


		private class SilverManager {
			public SilverManager(Transform group, PageInPurchase page) {
				this.group = group;

				for (int i = 0; i < 3; i++) {
					int idx = i;
					// Silver buttons are offset by 6 so their indexes land after the six gold
					// products; shop_1 sends 6.
					group.AddButtonScriptInChild( "shop_up/shop_" + (i + 1), ()=>  page.BuySilver(idx + 6));
				}

				for (int i = 3; i < 6; i++) {
					int idx = i;
					group.AddButtonScriptInChild("shop_down/shop_" + (i + 1), () => page.BuySilver(idx + 6));
				}
			}

			public void OnShow() {
				group.UIShow();
			}

			public void OnClose() {
				group.UIHide();
			}

			private Transform group;
		}

		public void BuyGold(int idx) {
			DoodlePlatform.Purchase(idx);
		}

		public void BuySilver(int idx) {
			DoodlePlatform.Purchase(idx);
		}

		public void OnPurchaseSilverSuccess(int id) {
			// Maps the shared index back to a silver slot; gold indexes 0-5 give a negative idx
			// and are ignored here. For example, id 8 gives idx 2, logs price 9.99 and adds 30000
			// silver.
			int idx = id - 6;
			if (0 <= idx && idx < silverNum.Length) {
				BFModel.FlurryFirstDollarConsume("silver", dollarNum[id]);
				FlurryLogger.Instance.Charge("silver", dollarNum[id]);
				// Any silver pack except the cheapest turns off ads.
				if (idx > 0) {
					BFModel.IsAdFree = true;
				}

				BFController.Instance.ChangeSilver(silverNum[idx], string.Empty);
				if (SoundManager.Instance != null) {
					SoundManager.Instance.Play("sfx/fx_gold");
				}
				PageManager.Instance.GetPage<PageEffect>().coinEffect.Siliver();

			}
		}

		public void OnPurchaseGoldSuccess(int id) {
			if (0 <= id && id < goldNum.Length) {
				if (id > 0) {
					BFModel.IsAdFree = true;
				}
				
				// Unlike the silver path, gold reports the charge to analytics only when purchases
				// are enabled on the platform.
				if (DoodlePlatform.IsPurchaseOn()) {
					BFModel.FlurryFirstDollarConsume("gold", dollarNum[id]);

					FlurryLogger.Instance.Charge("gold", dollarNum[id]);
					
				}

				BFController.Instance.ChangeGold(goldNum[id], null, string.Empty);
				PageManager.Instance.GetPage<PageEffect>().coinEffect.Gold();

			}
		}

		private void BtnSilver() {
			silverManager.OnShow();
			goldManager.OnPageClose();

			lbSilver.color = Color.white;
			lbGold.color = Color.black;

			btnSilver.transform.UIHide();
			btnGold.transform.UIShow();
		}

		private void BtnGold() {
			silverManager.OnClose();
			goldManager.OnPageShow();

			lbSilver.color = Color.black;
			lbGold.color = Color.white;

			btnSilver.transform.UIShow();
			btnGold.transform.UIHide();
		}
		private UISprite iconSilver;
		private UISprite iconGold;
		private UILabel lbSilver;
		private UILabel lbGold;
		private UIButton btnGold;
		private UIButton btnSilver;

		public override void Show (params object[] parms) {
			base.Show(parms);
			PageBackground.Instance.Show();

			if (parms.Length > 0) {
				currencyType = (int)parms[0];
			}

			if (currencyType == 1) {
				BtnSilver();
			}else if (currencyType == 2) {
				BtnGold();
			}

			if (parms.Length >= 2 && parms[1] == (object)"winlose") {
				PageManager.Instance.Show<PageTopBar>("winlose");
			}

			// Clearing first keeps repeated Show calls from stacking duplicate handlers; both
			// handlers then receive every success id and filter it by range.
			UnityHandler.Instance.onPurchaseSuccess = null;
			UnityHandler.Instance.onPurchaseSuccess += this.OnPurchaseGoldSuccess;
			UnityHandler.Instance.onPurchaseSuccess += this.OnPurchaseSilverSuccess;
		}

		public override void Close() {
			base.Close();
			PageBackground.Instance.Close();

			UnityHandler.Instance.onPurchaseSuccess = null;
		}

	}
}
