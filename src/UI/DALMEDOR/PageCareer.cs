/*
 * Presents the career chapters as a scrolling list of cards. StatiumManager collects the cards in
 * index order and binds cards 1..chapterCount to chapter IDs on each page show, hiding the rest.
 * Each Chapter card reads its ChapterBean and BFCareer progress and shows one of three states:
 * locked, fight night, or championship. The championship state may instead show a rank reward to
 * claim. Tapping a card stores the chapter in BFTemp.ChapterChoose, which BtnGoQuickPlay later
 * reads to set up the level. The page saves its scroll position on close once it has been reset
 * twice.
 */
using System;
using System.Collections.Generic;
using Config.JsonConfig;
using Database;
using yX.Devs;
using Game;
using player.Util;
using brinenor.ui;
using UnityEngine;
using yX;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
	public class PageCareer : AbsFullScreenPage
	{
		private class StatiumManager : IWidget
		{
			private int cachedChapterNum;

			private List<Chapter> chapters = new List<Chapter>();

			public StatiumManager(Transform panel, PageCareer page)
			{
				// Stops at the first missing index, so cards must be numbered contiguously from
				// 00; at most 100 are collected.
				for (int i = 0; i < 100; i++)
				{
					Transform transform = panel.Find(string.Format("Scroll View/Table/{0:D2}", i));
					if (transform == null)
					{
						break;
					}
					chapters.Add(new Chapter(transform));
				}
			}

			public void OnPageShow()
			{
				cachedChapterNum = SdConfig.Instance.shLevel.chapterCount;
				// Chapter IDs are 1-based and card i-1 gets ID i; chapterCount must not exceed the
				// number of cards found, or the indexing throws.
				for (int i = 1; i <= cachedChapterNum; i++)
				{
					chapters[i - 1].SetChapter(i);
					// Also writes the qualifying label for fight-night chapters, which SetChapter
					// itself skips.
					chapters[i - 1].UpdateChampionProgress();
				}
				for (int j = cachedChapterNum; j < chapters.Count; j++)
				{
					chapters[j].Hide();
				}
			}

			public void OnPageClose()
			{
			}

			public void Update()
			{
			}
		}

		private class Chapter
		{
			private Transform gp;

			private Transform gpLock;

			private Transform gpChampion;

			private Transform gpFightNight;

			private Transform gpReward;

			/// <summary>
			/// Set by SetChapter and read by every button handler on the card.
			/// </summary>
			public int chapterID;

			private UILabel lbChampionProgress;

			private UILabel lbEnemyName;

			private UILabel lbSeason;

			private UILabel lbName;

			private UILabel lbRewardNum;

			private UILabel lbRewardRank;

			private UISprite iconScene;

			private UISprite iconBelt;

			private UISprite iconReward;

			private ChapterBean chapterBean;

			public Chapter(Transform gp)
			{
				this.gp = gp;
				// All card parts sit under "item/"; the reward children are looked up relative to
				// gpReward instead.
				string path = "item/";
				gpChampion = gp.Find(path + "champion_ship");
				gpFightNight = gp.Find(path + "fight_night");
				gpLock = gp.Find(path + "lock");
				gpReward = gp.Find(path + "reward");
				iconReward = gpReward.FindComponent<UISprite>("gold_icon");
				lbRewardNum = gpReward.FindComponent<UILabel>("gold_num");
				lbRewardRank = gpReward.FindComponent<UILabel>("rank_num");
				GameObjectHelper.AddButtonScriptInChild(gpReward, "btn_reward", BtnClaimReward);
				// The whole card is a button, separate from the reward and leaderboard child
				// buttons.
				GameObjectHelper.AddButtonScript(gp.gameObject, BtnClick);
				lbName = gp.FindComponent<UILabel>(path + "lb_title");
				iconScene = gp.FindComponent<UISprite>(path + "icon_scene");
				iconBelt = gp.FindComponent<UISprite>(path + "icon_belt");
				lbChampionProgress = gp.FindComponent<UILabel>(path + "lb_champion");
				lbEnemyName = gp.FindComponent<UILabel>(path + "vs_name");
				lbSeason = gp.FindComponent<UILabel>(path + "lb_season");
				GameObjectHelper.AddButtonScriptInChild(gpChampion, "btn_leaderboard", BtnLeaderBoard);
			}

			private void BtnClaimReward()
			{
				ChapterBean bean = SdConfig.Instance.shChapter.GetBean(chapterID);
				// The reward string is a comma-separated list indexed by rank, e.g. "500,300,100"
				// with rank 2 pays 300.
				int[] rewards = StringHelper.Split2IntegerArray(bean.reward, ',');
				int playerRank = BFCareer.GetPlayerRank(chapterID);
				BFController.Instance.ChangeGold(rewards[playerRank - 1]);
				// Clears the pending reward and rank before SetChapter re-renders, so the card
				// leaves the reward state.
				BFCareer.SetChapterReward(chapterID, false);
				BFCareer.ClearRank(chapterID);
				SetChapter(chapterID);
			}

			private void BtnLeaderBoard()
			{
				// The leaderboard is not offered for fight-night chapters.
				if (GameDataHelper.IsFightNight(chapterBean))
				{
					return;
				}
				BFTemp.ChapterChoose = chapterID;
				PageManager.Instance.Show<PageLadder>(PageLadder.PageLadderShowMode.FromCareer);
			}

			private void BtnClick()
			{
				// Taps are ignored while a reward is pending; otherwise the choice is recorded,
				// and the fight dialog or the stage-open dialog appears depending on unlock.
				if (!BFCareer.HasChapterReward(chapterID))
				{
					BFTemp.ChapterChoose = chapterID;
					if (BFCareer.IsChapterUnlock(chapterID))
					{
						PageManager.Instance.Show<DialogCareerFight>();
					}
					else
					{
						PageManager.Instance.Show<DialogStageOpen>();
					}
				}
			}

			public void SetChapter(int chapterID)
			{
				this.chapterID = chapterID;
				ShChapter shChapter = SdConfig.Instance.shChapter;
				chapterBean = shChapter.GetBean(chapterID);
				lbName.text = chapterBean.name;
				iconBelt.spriteName = string.Format("career_r{0}", chapterBean.belt);
				iconScene.spriteName = string.Format("picStadium{0}", chapterBean.img);
				if (GameDataHelper.IsFightNight(chapterBean))
				{
					// Season number is the zero-based fight-night index plus one, e.g. index 0
					// shows "Season 1"; the opponent comes from level 0 of the chapter.
					lbSeason.text = string.Format("Season {0}", shChapter.GetFightNightIndex(chapterID) + 1);
					LevelBean levelBean = SdConfig.Instance.shLevel.GetLevelBean(chapterID, 0);
					PlayerBean playerBean = BFCareer.GetPlayerBean(levelBean.player);
					lbEnemyName.text = string.Format("VS {0}", playerBean.name);
				}
				else
				{
					UpdateChampionProgress();
				}
				// Runs after the labels are set so the chosen state shows current text.
				OnShow();
			}

			public void Hide()
			{
				GameObjectHelper.UIHide(gp);
			}

			public void OnShow()
			{
				// The lock check comes first, so a locked fight-night chapter shows the lock
				// state.
				if (!BFCareer.IsChapterUnlock(chapterID))
				{
					StatusLock();
				}
				else if (GameDataHelper.IsFightNight(chapterBean))
				{
					StatusFightNight();
				}
				else
				{
					StatusChampion();
				}
			}

			private void StatusChampion()
			{
				HideAll();
				GameObjectHelper.UIShow(lbChampionProgress.transform);
				// A pending reward takes precedence: the reward group replaces the progress label
				// and the leaderboard or belt is not shown.
				if (BFCareer.HasChapterReward(chapterID))
				{
					GameObjectHelper.UIShow(gpReward);
					ChapterBean bean = SdConfig.Instance.shChapter.GetBean(chapterID);
					int[] rewards = StringHelper.Split2IntegerArray(bean.reward, ',');
					int playerRank = BFCareer.GetPlayerRank(chapterID);
					GameObjectHelper.UIHide(lbChampionProgress.transform);
					// A rank outside the reward array, e.g. rank 0 or rank 4 with three rewards,
					// throws; it is logged and the reward labels keep their old text.
					try
					{
						lbRewardNum.text = string.Format("X {0}", rewards[playerRank - 1]);
						lbRewardRank.text = string.Format("YOU GOT\n[u]RANK {0}[-]", playerRank);
						return;
					}
					catch (Exception ex)
					{
						Debug.Log(string.Concat("error: ", chapterID, ", ", playerRank, ", ", bean.reward));
						Debug.LogError(ex.StackTrace);
						return;
					}
				}
				// The belt replaces the leaderboard group only when the chapter is passed and
				// IsFirstLevel also holds.
				if (BFCareer.IsChapterPass(chapterID) && BFCareer.IsFirstLevel(chapterID))
				{
					GameObjectHelper.UIShow(iconBelt.transform);
				}
				else
				{
					GameObjectHelper.UIShow(gpChampion);
				}
			}

			private void StatusFightNight()
			{
				HideAll();
				GameObjectHelper.UIShow(gpFightNight);
				GameObjectHelper.UIShow(lbSeason.transform);
				// Fight night shows the belt once passed, otherwise the opponent's name.
				if (BFCareer.IsChapterPass(chapterID))
				{
					GameObjectHelper.UIShow(iconBelt.transform);
				}
				else
				{
					GameObjectHelper.UIShow(lbEnemyName.transform);
				}
			}

			private void StatusLock()
			{
				HideAll();
				// A missing lock group is only logged; UIShow is still called with it.
				if (gpLock == null)
				{
					yX.Devs.Logger.D(chapterID + " null");
				}
				GameObjectHelper.UIShow(gpLock);
				if (GameDataHelper.IsFightNight(chapterBean))
				{
					GameObjectHelper.UIShow(lbSeason.transform);
				}
				else
				{
					GameObjectHelper.UIShow(lbChampionProgress.transform);
				}
			}

			public void UpdateChampionProgress()
			{
				// The current index is zero-based and shown plus one, e.g. index 2 in a five-level
				// chapter reads "3/5 QUALIFYING".
				lbChampionProgress.text = string.Format("[ffd300]{0}/{1}[-] QUALIFYING", BFCareer.GetChapterCurIdx(chapterID) + 1, SdConfig.Instance.shLevel.CareerLevelCount(chapterID));
			}

			/// <summary>
			/// Hides the card through its root, reactivates the root GameObject, and re-shows the
			/// scene icon and title that every state keeps; each Status method then shows only its
			/// own parts.
			/// </summary>
			private void HideAll()
			{
				GameObjectHelper.UIHide(gp);
				gp.active = true;
				GameObjectHelper.UIShow(iconScene.transform);
				GameObjectHelper.UIShow(lbName.transform);
			}
		}

		private string strNext = "prefightstadium_right/prefightstadium_nextbutton/prefightstadium_redbutton2";

		private UIScrollView scrollView;

		/// <summary>
		/// Counts scroll resets: only the first two Show calls reset the scroll, and Close saves
		/// the position only after that.
		/// </summary>
		private int resetNum;

		private UIWidget item;

		private UICenterOnChild center;

		/// <summary>
		/// Static, so the saved scroll position is shared across instances of the page.
		/// </summary>
		private static Vector3 localPosition;

		private static Vector2 clipOffset;

		private static bool isCachedPos;

		public override AbsPage LastPage
		{
			get
			{
				return PageManager.Instance.GetPage<PageMain>();
			}
		}

		public PageCareer()
			: base(UILife.Global, true, "prefightstadiumpanel")
		{
		}

		protected override void Initiate()
		{
			resetNum = 0;
			scrollView = panelTrans.FindComponent<UIScrollView>("Scroll View");
			item = scrollView.GetComponentInChildren<UIDragScrollView>().GetComponent<UIWidget>();
			center = scrollView.GetComponentInChildren<UICenterOnChild>();
			InitButton(strNext, BtnGoQuickPlay);
			this.RegisterWidget<StatiumManager>(new StatiumManager(panelTrans, this));
			InitButton("prefightstadium_paihangbang", delegate
			{
				PageManager.Instance.Show<PageLadder>(PageLadder.PageLadderShowMode.FromCareer);
			});
		}

		public static void BtnGoQuickPlay()
		{
			// Reads the chapter stored by a card tap and loads that level's rounds, time and
			// opponent.
			LevelBean currentLevelBean = SdConfig.Instance.shLevel.GetCurrentLevelBean(BFTemp.ChapterChoose);
			GlobalData.Instance.ResetLevelData(currentLevelBean.round, currentLevelBean.time, BFCareer.GetPlayerBean(currentLevelBean.player));
			// Marks the coming fight as career rather than quick play; LastPage makes back return
			// to this page.
			BFTemp.IsQuickPlay = false;
			PageQuickPlay pageQuickPlay = PageManager.Instance.Show<PageQuickPlay>();
			pageQuickPlay.LastPage = PageManager.Instance.GetPage<PageCareer>();
		}

		public override void Show(params object[] parms)
		{
			base.Show(parms);
			// Back navigation is enabled only when the loading page is not showing.
			if (!PageManager.Instance.GetPage<PageLoading>().IsShow)
			{
				PageMain.canBack = true;
			}
			if (resetNum < 2)
			{
				scrollView.Reset();
				resetNum++;
			}
			// The feature view appears only when Show is called with no parameters.
			if (parms.Length == 0)
			{
				DoodlePlatform.ShowFeatureviewRect(DoodlePlatform.LAND_BOTTOM);
			}
			PageBackground.Instance.Show();
		}

		public override void Close()
		{
			if (resetNum >= 2)
			{
				localPosition = scrollView.transform.localPosition;
				clipOffset = scrollView.panel.clipOffset;
				isCachedPos = true;
			}
			base.Close();
			PageBackground.Instance.Close();
		}
	}
}
