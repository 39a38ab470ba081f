/*
 * Shows the chapter picked in BFTemp.ChapterChoose and starts a career fight from it. Each time
 * the dialog opens, Show reads the level and chapter beans for that chapter and fills in the name,
 * stadium image, round length and round count. The fight button then reuses the stored levelBean:
 * it builds the opponent, resets the level data, and opens the quick play page with the career
 * page recorded as its LastPage.
 */
using UnityEngine;
using jalriNor.Unity.GameObjects;
using brinenor.ui;
using Game;
using player.Util;
using Database;
using player;

namespace UI.DALMEDOR
{
	/// <summary>
	/// 赛季段位赛Dialog
	/// </summary>
	public class DialogCareerFight:brinenor.ui.AbsDialogPage
	{
		private UISprite iconSceneSmall 		= null; // 场景小图

		private UILabel lbName 				= null; // 冠军赛名字
		private UILabel lbRoundLength 		= null; // 回合时长
		private UILabel lbRoundNum			= null; // 回合数

		private LevelBean levelBean;
		private ChapterBean chapterBean;

		public DialogCareerFight(): base(brinenor.ui.UILife.Local, "career_panel")
		{
			// Turns off the base page's hide-ad-on-close flag for this dialog only.
			hideAdOnClose = false;
		}

		protected override void Initiate()
		{
			this.lbName 			= panelTrans.FindComponent<UILabel> ("training_buy_tanchuang/career_buy_title");
			this.iconSceneSmall 	= panelTrans.FindComponent<UISprite> ("training_buy_tanchuang/career_icon");
			this.lbRoundLength 		= panelTrans.FindComponent<UILabel> ("training_buy_tanchuang/round_time");
			this.lbRoundNum 		= panelTrans.FindComponent<UILabel> ("training_buy_tanchuang/round_num");

			this.InitButton ("career_redbutton", BtnFight);
		}
			
	    public override void Show (params object[] parms)
		{
			base.Show (parms);
			// levelBean is assigned only here, so BtnFight depends on Show having run first.
			levelBean = SdConfig.Instance.shLevel.GetCurrentLevelBean (BFTemp.ChapterChoose);
			chapterBean = SdConfig.Instance.shChapter.GetBean (BFTemp.ChapterChoose);
			lbName.text = string.Format("[u]{0}[-]", chapterBean.name);
			// The sprite name is built from the chapter's img value; for example, img 3 selects
			// "picStadium3".
			iconSceneSmall.spriteName = string.Format("picStadium{0}", chapterBean.img);
			lbRoundLength.text = string.Format("Round Length: [ffd200]{0}s[-]", levelBean.time);
			lbRoundNum.text = string.Format("Number Of Rounds: [ffd200]{0}[-]", levelBean.round);
		}

		#region 响应事件

		private void BtnFight()
		{
			// The opponent comes from the level's player field. Round count and time are passed on
			// unchanged from the same bean.
			var player = BFCareer.GetPlayerBean (levelBean.player);
			GlobalData.Instance.ResetLevelData (levelBean.round, levelBean.time, player, false);
			BFTemp.IsQuickPlay = false;
			var pageQuick = PageManager.Instance.Show<PageQuickPlay> ();
			// The page instance returned by Show is the one given the career page as its LastPage.
			pageQuick.LastPage = PageManager.Instance.GetPage<PageCareer> ();
		}
		#endregion


		protected override string ClosePath ()
		{
			return "training_buy_tanchuang/career_buy_close";
		}
	}
}
