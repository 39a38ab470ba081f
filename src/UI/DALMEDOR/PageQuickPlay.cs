/*
 * Drives the pre-fight screen shown before a quick-play or career match. Show picks the title and
 * level text from Database.BFTemp.IsQuickPlay, hides the enemy-change button in career mode, and
 * plays a randomly mirrored pair of intro animations on the player and enemy models.
 * SetQuickPlayRandomEnemy builds a varied enemy and stores it through GlobalData.ResetLevelData.
 * The PlayerProperty widget then reads that stored enemyChooseBean to fill side-by-side stat
 * labels, colored by which side is higher. Pressing play compares summed stats and warns when the
 * enemy is much stronger; otherwise it spends one energy and loads the Playing scene.
 */
using System;
using player;
using UnityEngine;
using brinenor.ui;
using UI.DALMEDOR;
using System.Collections.Generic;
using UI;
using brinenor.scene;
using Game;
using brinenor.unity.@extension;
using yX.Cs;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
	public class PageQuickPlay : AbsFullScreenPage
	{
		/// <summary>
		/// Path of the play button under the panel root, wired to BtnQuickPlay in Initiate.
		/// </summary>
		const string strQuickPlay = "prefightquickfighters_middle/prefightquickfighters_main_quick_playpanel/prefightquickfighters_main_quick_playbutton";
		UILabel lbTitle;
		UILabel lbLevelInfo;
		UIButton btnChangeEnemy;
		int cnt;
		/// <summary>
		/// Holds 0 or 1. It is rolled once per Show and reused by PlayAnimation, so changing the
		/// enemy keeps the same side layout until the page is shown again.
		/// </summary>
		int animationRandom;
		
		public PageQuickPlay() : base(UILife.Local,true,"prefightquickfighterspanel"){}

		/// <summary>
		/// Falls back to the main page when no previous page was recorded, so back navigation has a
		/// target even when this page was the first opened.
		/// </summary>
		public override AbsPage LastPage
		{
			get
			{
				if(base.LastPage ==null)
				{
					return PageManager.Instance.GetPage<PageMain>();	
				}
				return base.LastPage;
			}
		}

		/// <summary>
		/// Registering PlayerProperty here lets BtnChangeEnemy fetch the same instance later
		/// through GetWidget.
		/// </summary>
		protected override void Initiate()
		{
			lbTitle = panelTrans.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_quickplay");
			lbLevelInfo = panelTrans.FindComponent<UILabel>(@"prefightquickfighters_middle/lb_level_info");

			InitButton(strQuickPlay,BtnQuickPlay);
			btnChangeEnemy = InitButton("btn_change_enemy",BtnChangeEnemy);
			RegisterWidget<PlayerProperty>(new PlayerProperty(panelTrans));
		}

		/// <summary>
		/// The reroll must come before OnPageShow, because the widget reads the enemy from
		/// GlobalData.enemyChooseBean, which the reroll replaces. The animations then replay with
		/// the current animationRandom.
		/// </summary>
		private void BtnChangeEnemy()
		{
			SetQuickPlayRandomEnemy();
			GetWidget<PlayerProperty>().OnPageShow();
			PlayAnimation();
		}

		/// <summary>
		/// Picks an enemy based on the player's bean. It then passes that enemy to RandomValues
		/// with the cached strength, speed, stamina and health and the bounds 0.9 and 1.1, and the
		/// result replaces the picked bean. Being static, it can be called without an instance of
		/// the page.
		/// </summary>
		public static void SetQuickPlayRandomEnemy()
		{
			PlayerBean playerBean = SdConfig.Instance.shPlayer.RandomPickQuickPlayEnemy(Database.BFPlayer.ToPlayerBean());

			playerBean = Config.sheet.ShPlayer.RandomValues(ref playerBean,
			                                                    Database.BFOneShot.CachedStrength, Database.BFOneShot.CachedSpeed,
				Database.BFOneShot.CachedStamina, Database.BFOneShot.CachedHealth, 0.9f, 1.1f);
			// Unity's integer Random.Range excludes its maximum, so dodge lands in 20..34 and
			// overwrites whatever the sheet produced.
			playerBean.dodge = UnityEngine.Random.Range(20, 35);
			GlobalData.Instance.ResetLevelData(3,Config.Sheet.ShGlobal.G.default_time,playerBean,false);
			// Show checks this flag to choose the quick-play title and layout.
			Database.BFTemp.IsQuickPlay = true;
		}

		private void BtnQuickPlay()
		{
			// Each side's level is the sum of its four stats. The warning dialog takes priority,
			// and energy is spent only when no warning is shown.
			int playerLevel = Database.BFPlayer.EquipHealth() +Database.BFPlayer.EquipSpeed() + Database.BFPlayer.EquipStamina() + Database.BFPlayer.EquipStrength();
			PlayerBean bean = GlobalData.Instance.enemyChooseBean;
			int enemyLevel = bean.health + bean.speed + bean.stamina + bean.strength;
			// Example: a player total of 100 gives a threshold of 130, so an enemy total of 131
			// opens DialogLevelWarn, while 130 proceeds to the energy check.
			if(enemyLevel > playerLevel*1.3f)
			{
				PageManager.Instance.Show<DialogLevelWarn>();
			}
			else if (BFController.Instance.ChangeEnergy(-1)){
				Play();
			}
		}

		public static void Play()  //page play quick play button call
		{
			// The flag is set before the scene switch starts, so it is in place when the Playing
			// scene loads.
			GlobalConfig.Instance.isFromGameLaunch = true;
			SceneSwitcher.Instance.EnterScene("Playing");
		}
		
		public override void Show(params object[] parms)
		{
			base.Show(parms);
			// canBack is set only while the loading page is not displayed.
			if (!PageManager.Instance.GetPage<PageLoading>().IsShow)
			{
				PageMain.canBack = true;
			}
			// Scene models are hidden and the main-page camera is disabled while the shared
			// background page is shown; Close closes that background again.
			GameContext.Instance.HideModels() ;
			MainPageContext.Instance.camMainPage.enabled = false;
			PageBackground.Instance.Show();
			if (Database.BFTemp.IsQuickPlay)
			{
				lbTitle.text = "QUICK PLAY";
				// Quick play hides the level line and leaves btnChangeEnemy untouched. Career
				// hides that button instead and shows chapter progress.
				lbLevelInfo.gameObject.active = false;
			}
			else
			{
				GameObjectHelper.UIHide(btnChangeEnemy.gameObject);
				lbTitle.text = "Career";
				// The chapter index is zero-based and displayed plus one. For example, index 2 in
				// a chapter of 10 levels reads "level (3/10)".
				lbLevelInfo.text = string.Format("Chapter {0}, level ({1}/{2})",Database.BFTemp.ChapterChoose,  Database.BFCareer.GetChapterCurIdx(Database.BFTemp.ChapterChoose)+1,
						Database.BFCareer.GetChapterLevelNum(Database.BFTemp.ChapterChoose));
			}

			// Range(0, 2) yields only 0 or 1.
			animationRandom = UnityEngine.Random.Range(0, 2);
			PlayAnimation();
		}

		/// <summary>
		/// With 0, the player plays attack_appear and the enemy attack_appear2. With 1, the two are
		/// swapped and SetQuickPlayCameraPosition receives true.
		/// </summary>
		private void PlayAnimation()
		{
			MainPageContext.Instance.uiPlayerModel.skillAnimator.Idle(animationRandom == 0 ? "attack_appear" : "attack_appear2");
			MainPageContext.Instance.uiEenemeyModel.skillAnimator.Idle(animationRandom == 0 ? "attack_appear2" : "attack_appear");
			MainPageContext.Instance.SetQuickPlayCameraPosition(animationRandom != 0);
		}
		
		public override void Close()
		{
			base.Close();
			PageBackground.Instance.Close();
		}
		
		/// <summary>
		/// Fills both sides' four stats, names and nation flags, and hands both beans to the
		/// preview models. The enemy side always comes from GlobalData.enemyChooseBean, so that
		/// value must be set before OnPageShow runs.
		/// </summary>
		public class PlayerProperty : IWidget  {
			UILabel lbPlayerPower;
			UILabel lbPlayerSpeed;
			UILabel lbPlayerHealth;
			UILabel lbPlayerStamina;
			
			UILabel lbEnemyPower;
			UILabel lbEnemySpeed;
			UILabel lbEnemyHealth;
			UILabel lbEnemyStamina;

			UILabel lbPlayerName;
			UILabel lbEnemyName;

			UISprite iconPlayerFlag;
			UISprite iconEnemyFlag;
			/// <summary>
			/// Colors are built from 0-255 channel values. Green marks the higher value or a tie,
			/// and red marks the lower one.
			/// </summary>
			Color green = Color.black.NewColor(91,193,30,255);
			Color red = Color.black.NewColor(226, 53, 30, 255);

			public PlayerProperty(Transform panel)
			{
				lbPlayerPower = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/prefightquickfighters_attack/prefightquickfighters_attackfighterl");
				lbEnemyPower = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/prefightquickfighters_attack/prefightquickfighters_attackfighterr");
				lbPlayerSpeed = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/prefightquickfighters_defence/prefightquickfighters_defencefighterl");
				lbEnemySpeed = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/prefightquickfighters_defence/prefightquickfighters_defencefighterr");
				lbPlayerHealth = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/health/player");
				lbEnemyHealth = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/health/enemy");
				lbPlayerStamina = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/stamina/player");
				lbEnemyStamina = panel.FindComponent<UILabel>(@"prefightquickfighters_middle/prefightquickfighters_num/stamina/enemy");

				lbPlayerName = panel.FindComponent<UILabel>(@"prefightquickfighters_left/prefightquickfighters_detail/prefightquickfighters_namefighterr");
				iconPlayerFlag = panel.FindComponent<UISprite>(@"prefightquickfighters_left/prefightquickfighters_detail/prefightquickfighters_natfighterr");
				lbEnemyName = panel.FindComponent<UILabel>(@"prefightquickfighters_right/prefightquickfighters_detail/prefightquickfighters_namefighterr");
				iconEnemyFlag = panel.FindComponent<UISprite>(@"prefightquickfighters_right/prefightquickfighters_detail/prefightquickfighters_natfighterr");

			}
			
			public void OnPageShow()
			{
				PlayerBean bean = Database.BFPlayer.ToPlayerBean();
				
				PlayerBean enemyBean = GlobalData.Instance.enemyChooseBean;
				SetLabel(lbPlayerPower, lbEnemyPower, bean.strength, enemyBean.strength);
				SetLabel(lbPlayerSpeed,lbEnemySpeed,bean.speed,enemyBean.speed);
				SetLabel(lbPlayerHealth,lbEnemyHealth,bean.health,enemyBean.health);
				SetLabel(lbPlayerStamina,lbEnemyStamina,bean.stamina,enemyBean.stamina);

				lbPlayerName.text = bean.name;
				lbEnemyName.text = enemyBean.name;
				iconPlayerFlag.SetSpriteName(bean.nation);
				iconEnemyFlag.SetSpriteName(enemyBean.nation);
				MainPageContext.Instance.uiPlayerModel.ShowQuickPlay(bean);
				MainPageContext.Instance.uiEenemeyModel.ShowQuickPlay(enemyBean);
			}
			
			/// <summary>
			/// Example: player 12 against enemy 9 turns the player label green and the enemy label
			/// red. Equal values color both labels green.
			/// </summary>
			private void SetLabel(UILabel lbPlayer, UILabel lbEnemy, int playerValue, int enemyValue)
			{
				lbPlayer.text = playerValue.ToString();
				lbEnemy.text = enemyValue.ToString();
				if(playerValue > enemyValue)
				{
					lbPlayer.color = green;
					lbEnemy.color = red;
				}
				else if(playerValue < enemyValue)
				{
					lbEnemy.color = green;
					lbPlayer.color = red;
				}
				else
				{
					lbPlayer.color = lbEnemy.color = green;
				}
			}

			/// <summary>
			/// The null checks let closing proceed even when the main-page context or either model
			/// no longer exists.
			/// </summary>
			public void OnPageClose()
			{
				if (MainPageContext.Instance != null && MainPageContext.Instance.uiPlayerModel != null)
				{
					MainPageContext.Instance.uiPlayerModel.DeactiveCameras();
				}
				if (MainPageContext.Instance != null && MainPageContext.Instance.uiEenemeyModel != null)
				{
					MainPageContext.Instance.uiEenemeyModel.DeactiveCameras();
				}
			}

			public void Update()
			{
			}
		}

		/// <summary>
		/// Fills three skill slots per side from each bean's comma-separated skill ids. All six
		/// slots share one SkillDetail popup.
		/// </summary>
		class SkillManager : IWidget
		{
			IconSkill[] playerSkills = new IconSkill[3];
			IconSkill[] enemySkills = new IconSkill[3];
			SkillDetail skillDetail;
			public SkillManager(Transform panel)
			{
				skillDetail = new SkillDetail(panel.Find(@"prefightquickfighters_describe"));
				for (int i = 0; i < 3; i++)
				{
					playerSkills[i] = new IconSkill(panel.Find(string.Format("prefightquickfighters_left/prefightquickfighters_skill{0}",i)), skillDetail);
					enemySkills[i] = new IconSkill(panel.Find(string.Format("prefightquickfighters_right/prefightquickfighters_skill{0}",i)), skillDetail);
				}
			}
			
			public void OnPageShow()
			{
				SetSkill(playerSkills, Database.BFPlayer.ToPlayerBean());
				SetSkill(enemySkills, GlobalData.Instance.enemyChooseBean);
			}
			
			/// <summary>
			/// Ids are looked up and ordered ascending by their sort field, then placed into the
			/// three slots in order. Slots past the list length are locked, and skills past the
			/// third are not displayed. For example, "a,b" fills slots 0 and 1 and locks slot 2.
			/// </summary>
			private void SetSkill(IconSkill[] iconSkills, PlayerBean bean)
			{
				List<SkillBean> beans = new List<SkillBean>();
				string[] skillIds  = bean.skill.Split (',');
				for(int j=0;j<skillIds.Length;j++)
				{
					beans.Add(SdConfig.Instance.shSkill.GetBean(skillIds[j]));
				}
				beans.Sort((SkillBean lhs, SkillBean rhs) => { return lhs.sort - rhs.sort; });
				for (int i = 0; i < 3; i++)
				{
					if (i >= beans.Count)
					{
						iconSkills[i].Lock();
					}
					else
					{
						iconSkills[i].SetSkill(beans[i]);
					}
				}
			}
			
			public void OnPageClose()
			{
			}
			
			public void Update()
			{
			}
		}
		
		/// <summary>
		/// One skill slot. A long press opens the shared popup for the skill last set on this slot,
		/// and releasing hides it.
		/// </summary>
		class IconSkill
		{
			GameObject iconLock;
			UISprite iconSkill;
			SkillBean skillBean;
			SkillDetail skillDetail;
			public IconSkill(Transform gp, SkillDetail skillDetail)
			{
				this.skillDetail = skillDetail;
				iconLock = gp.Find("lock").gameObject;
				iconSkill = gp.FindComponent<UISprite>("icon_skill");
				LongPressListener listener = iconSkill.gameObject.AddComponent<LongPressListener>();
				listener.onLongPress = () =>
				{
					// skillBean is read when the press fires, not when the listener is added. A
					// slot that has never received SetSkill therefore passes null, which
					// SkillDetail.Show ignores.
					skillDetail.Show(gp.gameObject, skillBean);
				};
				listener.onPressUp = () =>
				{
					skillDetail.Hide();
				};
			}

			void OnPress(GameObject go, bool state)
			{

			}
			
			/// <summary>
			/// Shows the lock overlay and dims the icon to half opacity; SetSkill reverses both.
			/// </summary>
			public void Lock()
			{
				iconLock.SetActive(true);
				iconSkill.alpha = 0.5f;
			}
			
			public void SetSkill(SkillBean bean)
			{
				skillBean = bean;
				iconLock.SetActive(false);
				// Sprite names follow the f_<id> pattern, the same one SkillDetail uses for its
				// icon.
				iconSkill.SetSpriteName(string.Format("f_{0}", bean.id));
				iconSkill.alpha = 1f;
			}
		}
		
		/// <summary>
		/// Popup anchored to whichever slot was pressed. The anchor is left running rather than run
		/// once, so it re-positions each time its container changes.
		/// </summary>
		public class SkillDetail
		{
			Transform gp;
			UIAnchor anchor;
			UISprite iconSkill;
			UILabel lbSkillName;
			bool isShow;
			public SkillDetail(Transform gp)
			{
				this.gp = gp;
				anchor = gp.GetComponent<UIAnchor>();
				anchor.runOnlyOnce = false;
				anchor.enabled = true;
				iconSkill = gp.FindComponent<UISprite>("prefightquickfighters_skillSlot");
				lbSkillName = gp.FindComponent<UILabel>("prefightquickfighters_num");
			}
			
			public void Show(GameObject parent, SkillBean bean)
			{
				if(bean == null) return;
				anchor.container = parent;
				gp.active = true;
				lbSkillName.text = bean.name;
				isShow = true;
				iconSkill.SetSpriteName(string.Format("f_{0}", bean.id));
				// The popup becomes visible only after 0.1 seconds, and only if Hide has not
				// cleared isShow in the meantime. A quick tap and release therefore never shows
				// it.
				Handler.Instance.ExecDelay(0.1f, () =>
				{
					if (isShow)
					{
						GameObjectHelper.UIShow(gp);
					}
				});
			}
			
			public void Hide()
			{
				isShow = false;
				GameObjectHelper.UIHide(gp);
			}
		}
	}
}
