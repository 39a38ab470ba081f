/*
 * Shows a full-screen, scrollable list of achievement rows, each bound to one AchievementBean from
 * the config's type-filtered sorted list. BoardManager collects the row transforms under the
 * scroll view's table once. On every page show it fills rows in list order, hides surplus rows and
 * resets the scroll. Each AchiveInfo row picks its visible action group from the fulfilled and
 * claimed flags. Claiming pays the award and then re-runs the board's fill through the refreshList
 * callback.
 */
using System;
using System.Collections.Generic;
using Database;
using brinenor.ui;
using UnityEngine;
using yX;
using yX.Cs;
using yX.Devs;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
	public class PageAchivement : AbsFullScreenPage
	{
		private class BoardManager : IWidget
		{
			private UIScrollView scrollView;

			private List<AchiveInfo> itemList = new List<AchiveInfo>();

			public BoardManager(Transform gp)
			{
				scrollView = gp.GetComponent<UIScrollView>();
				// Probes names "Table/00" through "Table/100" (inclusive; D2 pads to at least two
				// digits) and skips missing ones rather than stopping, so gaps in the numbering
				// are allowed.
				for (int i = 0; i <= 100; i++)
				{
					Transform transform = gp.Find(string.Format("Table/{0:D2}", i));
					if (!(transform == null))
					{
						// OnPageShow is passed as the row's refresh callback, so a claim in any
						// row refills every row.
						itemList.Add(new AchiveInfo(transform, OnPageShow));
					}
				}
			}

			public void OnPageShow()
			{
				List<AchievementBean> typeFilterSortedList = SdConfig.Instance.shAchievement.GetTypeFilterSortedList();
				// Bounded by both counts: beans beyond the number of rows are not displayed.
				for (int i = 0; i < typeFilterSortedList.Count && i < itemList.Count; i++)
				{
					itemList[i].SetAchive(typeFilterSortedList[i]);
				}
				// When there are more beans than rows, j starts at or past itemList.Count and
				// nothing is hidden.
				for (int j = typeFilterSortedList.Count; j < itemList.Count; j++)
				{
					itemList[j].Hide();
				}
				scrollView.Reset();
			}

			public void OnPageClose()
			{
			}

			public void Update()
			{
			}
		}

		private class AchiveInfo
		{
			private Transform gp;

			private UILabel lbRewardNum;

			private UILabel lbTitle;

			private UILabel lbReward;

			private UILabel lbCompleted;

			private Transform gpClaim;

			private Transform gpCompleted;

			private Transform gpGoto;

			private UISprite iconReward;

			private UISprite iconAchiveType;

			private AchievementBean bean;

			private Action refreshList;

			/// <summary>
			/// Colors captured at construction, so SetOriginColor can undo the completed dimming
			/// before a row is rebound; without it each rebind of a claimed row would compound the
			/// factor (0.8, then 0.64).
			/// </summary>
			private Dictionary<UnityEngine.Object, Color> originColor = new Dictionary<UnityEngine.Object, Color>();

			public AchiveInfo(Transform gp, Action refreshList)
			{
				this.gp = gp;
				this.refreshList = refreshList;
				gpGoto = gp.Find("achievement_go");
				gpClaim = gp.Find("achievement_claim");
				gpCompleted = gp.Find("achievement_completed");
				lbCompleted = gp.FindComponent<UILabel>("achievement_completed");
				lbReward = gp.FindComponent<UILabel>("achievement_reward");
				lbRewardNum = gp.FindComponent<UILabel>("achievement_1000");
				lbTitle = gp.FindComponent<UILabel>("achievement_win3matches33");
				iconReward = gp.FindComponent<UISprite>("achievement_bucks_icon");
				iconAchiveType = gp.FindComponent<UISprite>("achievement_a_icon");
				GameObjectHelper.AddButtonScriptInChild(gpClaim, "achievement_rednButton", BtnClaim);
				GameObjectHelper.AddButtonScriptInChild(gpGoto, "achievement_normalButton", BtnGoto);
				originColor[lbCompleted] = lbCompleted.color;
				originColor[lbReward] = lbReward.color;
				originColor[lbRewardNum] = lbRewardNum.color;
				originColor[lbTitle] = lbTitle.color;
				originColor[iconReward] = iconReward.color;
			}

			private void BtnClaim()
			{
				// A claim is ignored unless the achievement is fulfilled.
				if (!BFAchievement.IsFullfill(bean.id))
				{
					return;
				}
				Singleton<FlurryLogger>.Instance.Claimed_Achievent();
				BFAchievement.SetClaimed(bean.id, true);
				// award_type 1 pays silver, matching the bucks icon chosen in SetAchive; any other
				// value pays gold.
				if (bean.award_type == 1)
				{
					BFController.Instance.ChangeSilver(bean.award);
					PageManager.Instance.GetPage<PageEffect>().coinEffect.Siliver();
				}
				else
				{
					BFController.Instance.ChangeGold(bean.award);
					PageManager.Instance.GetPage<PageEffect>().coinEffect.Gold();
				}
				// Rebinds this row at once, then refreshList refetches the sorted list, which may
				// move this bean to another row.
				SetAchive(bean);
				refreshList();
			}

			private void BtnGoto()
			{
				// Types 1 to 12 map to quick play, training, skills or career; any other type does
				// nothing.
				switch (bean.type)
				{
				case 1:
				case 2:
				case 3:
					PageMain.BtnQuickPlay();
					break;
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
					PageManager.Instance.Show<PageTrain>();
					break;
				case 9:
					PageManager.Instance.Show<PageSkill>();
					break;
				case 10:
				case 11:
				case 12:
					PageManager.Instance.Show<PageCareer>();
					break;
				}
			}

			public void SetAchive(AchievementBean bean)
			{
				this.bean = bean;
				GameObjectHelper.UIShow(gp);
				iconAchiveType.spriteName = bean.icon;
				if (bean.type == 1)
				{
					// Type 1 progress is shown in minutes with integer division, e.g. progress 150
					// of parameter 600 gives "(2/10MIN)"; ToUpper also uppercases the name.
					lbTitle.text = string.Format("{0}([ffcc00]{1}[-]/{2}min)", bean.name, BFAchievement.GetParm(bean.id) / 60, bean.parameter / 60).ToUpper();
				}
				else
				{
					lbTitle.text = string.Format("{0}([ffcc00]{1}[-]/{2})", bean.name, BFAchievement.GetParm(bean.id), bean.parameter).ToUpper();
				}
				if (bean.award_type == 1)
				{
					iconReward.spriteName = "bucks_icon";
				}
				else
				{
					iconReward.spriteName = "gems_icon";
				}
				lbRewardNum.text = bean.award.ToString();
				// Rows are reused for different beans, so colors are restored before the claimed
				// state may dim them again.
				SetOriginColor();
				// Fulfilled and unclaimed hides goto and completed, leaving claim; fulfilled and
				// claimed hides goto and claim and dims the row; unfulfilled hides claim and
				// completed.
				if (BFAchievement.IsFullfill(bean.id))
				{
					GameObjectHelper.UIHide(gpGoto);
					if (!BFAchievement.IsClaimed(bean.id))
					{
						GameObjectHelper.UIHide(gpCompleted);
					}
					else
					{
						GameObjectHelper.UIHide(gpClaim);
						SetCompletedColor();
					}
				}
				else
				{
					GameObjectHelper.UIHide(gpClaim);
					GameObjectHelper.UIHide(gpCompleted);
				}
			}

			private void SetOriginColor()
			{
				lbCompleted.color = originColor[lbCompleted];
				lbReward.color = originColor[lbReward];
				lbRewardNum.color = originColor[lbRewardNum];
				lbTitle.color = originColor[lbTitle];
				iconReward.color = originColor[iconReward];
			}

			private void SetCompletedColor()
			{
				// Unity's Color times float scales all four channels, so alpha also drops to 80%.
				float dim = 0.8f;
				lbCompleted.color *= dim;
				lbReward.color *= dim;
				lbRewardNum.color *= dim;
				lbTitle.color *= dim;
				iconReward.color *= dim;
			}

			public void Hide()
			{
				GameObjectHelper.UIHide(gp);
			}
		}

		/// <summary>
		/// Set on every Show; nothing in this class clears it.
		/// </summary>
		public static bool isAreadyShow;

		public override AbsPage LastPage
		{
			get
			{
				// Returns to the win/lose page while a match scene is playing, otherwise to the
				// main page.
				if (brinenor.scene.SceneSwitcher.Instance.IsPlayingScene)
				{
					return PageManager.Instance.GetPage<PageWinLose>();
				}
				return PageManager.Instance.GetPage<PageMain>();
			}
		}

		public PageAchivement()
			: base(UILife.Local, true, "achievementpanel")
		{
		}

		public override void Show(params object[] parms)
		{
			base.Show(parms);
			isAreadyShow = true;
			PageBackground.Instance.Show();
		}

		public override void Close()
		{
			base.Close();
			PageBackground.Instance.Close();
		}

		protected override void Initiate()
		{
			// Both buttons are bound to handlers with empty bodies.
			InitButton("leaderboard_right/leaderboard_restart/leaderboard_btn_gry2", BtnRestart);
			InitButton("leaderboard_right/leaderboard_red/leaderboard_redbutton2", BtnNext);
			this.RegisterWidget<BoardManager>(new BoardManager(panelTrans.Find("Container/Scroll View")));
		}

		private void BtnNext()
		{
		}

		private void BtnRestart()
		{
		}
	}
}
