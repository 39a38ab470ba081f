/*
 * Drives the skill page: a scrollable list of upgradable skills, a detail panel for the selected
 * skill, and preview models that act the skill out. SkillButtons binds each prebuilt list item to
 * a sorted skill and preselects the first. Choosing an item clears every highlight through a
 * shared callback and fills SkillDetail; when the choice comes from a tap, the player model also
 * performs the skill on the enemy model. SkillDetail shows either the unlock conditions or the
 * upgrade view, and its upgrade button spends silver, raises the skill level and redraws the
 * panel. Show positions the models and switches the outside camera; Close restores them.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;
using brinenor.ui;
using brinenor.scene;
using brinenor.unity.@extension;
using UI.DALMEDOR;
using yX.Cs;
using jalriNor.Unity;
using Game;

namespace UI.DALMEDOR
{
	public class PageSkill : AbsFullScreenPage
	{
		/// <summary>
		/// Set on every Show and not cleared by Close in this page.
		/// </summary>
		public static bool isAreadyOpen = false;
		public PageSkill() : base(UILife.Local,true,"skillpanel"){}
		
		/// <summary>
		/// Back always leads to the main page, however this page was reached.
		/// </summary>
		public override AbsPage LastPage
		{
			get
			{
				return PageManager.Instance.GetPage<PageMain>();
			}
		}
		
		protected override void Initiate()
		{
			RegisterWidget<SkillButtons>(new SkillButtons(panelTrans,this));
			// The training button opens PageTrain.
			GameObjectHelper.AddButtonScriptInChild(panelTrans,@"skill_button/skill_training/skill_btn_gry/skill_gry",()=>
			                                        {
				PageManager.Instance.Show<PageTrain>();
			},GameObjectHelper.BtnType.Normal,false);
		}
		
		public override void Show(params object[] parms)
		{
			isAreadyOpen  = true;
			base.Show(parms);
			//刷新技能ICON
			MainPageContext.Instance.uiPlayerModel.ShowSkill(Database.BFPlayer.ToPlayerBean());
			// The enemy preview is a freshly randomized player on each Show.
			MainPageContext.Instance.uiEenemeyModel.ShowSkill(SdConfig.Instance.shPlayer.GetFullRandomPlayer());
			OutCameraManager.Instance.PageSkillView();
			// Both models are moved to the poses held by PlaySkillHelper after the camera has
			// switched to the skill view.
			GameObjectHelper.SetPos2Rot(MainPageContext.Instance.uiPlayerModel.transform, PlaySkillHelper.Instance.playerPos);
			GameObjectHelper.SetPos2Rot(MainPageContext.Instance.uiEenemeyModel.transform, PlaySkillHelper.Instance.enemyPos);
		}
		
		public override void Close()
		{
			base.Close();
			PageBackground.Instance.Close();
			// Camera and model restoration is skipped once the Playing scene is active. The camera
			// reset also requires both OutCameraManager and LightFollowTarget instances to exist.
			if (!SceneSwitcher.Instance.IsPlayingScene)
			{
				if (MainPageContext.Instance != null && MainPageContext.Instance.uiPlayerModel != null)
				{
					MainPageContext.Instance.uiPlayerModel.DeactiveCameras();
				}
				
				if (OutCameraManager.Instance != null && LightFollowTarget.Instance != null)
				{
					OutCameraManager.Instance.ResetMainPage();
				}
			}
		}
		
		/// <summary>
		/// Skills with skill_type -1 play a directional variant; for example, id "x" becomes
		/// attack_x_left or attack_x_right at random. Other skills use their id as the action name.
		/// Nothing plays while the player animator is still in PlaySkill, so repeated taps do not
		/// restart it, and the enemy gets the matching hit reaction.
		/// </summary>
		void PlaySkillAnimation(SkillBean bean)
		{
			string action = bean.id;
			if (bean.skill_type == -1)
			{
				action = string.Format("attack_{0}_{1}", action, Random.Range(0, 2) == 0 ? "left" : "right");
			}
			Player.SkillAnimator animator = MainPageContext.Instance.uiPlayerModel.skillAnimator;
			if (animator.current != Player.SkillAnimateState.PlaySkill)
			{
				animator.DoActions(action);
				MainPageContext.Instance.uiEenemeyModel.skillAnimator.DoHittedAction(action);
			}
		}
		
		class SkillButtons :IWidget
		{
			UIScrollView scrollView;
			UITable table;
			List<SkillItem> skillItems = new List<SkillItem>();
			
			public SkillButtons(Transform panel, PageSkill page)
			{
				SkillDetail detail = new SkillDetail(panel.Find(@"skill_detail"), page);
				scrollView = panel.FindComponent<UIScrollView>(@"skill_down/Scroll View");
				table = panel.FindComponent<UITable>(@"skill_down/Scroll View/Table");//技能刷新图标所在父对象
				Transform tableTrans = table.transform;
				
				// Items are prebuilt children named 00, 01, and so on up to 30. The scan stops at
				// the first missing name, so the list holds at most 31 items with no gaps.
				for (int i = 0; i <= 30; i++)
				{
					Transform itemTrans = tableTrans.Find(string.Format("{0:D2}",i));
					if(itemTrans == null) break;
					// Every item receives the same callback, which clears the highlight on all
					// items before one is marked as chosen.
					skillItems.Add(new SkillItem(itemTrans, detail, () =>
					                            {
						foreach (SkillItem item in skillItems)
						{
							item.UnChoose();
						}
					}, page));
				}
			}
			
			/// <summary>
			/// Requires at least one item and no more skills than items, because both lists are
			/// indexed directly. Items beyond the skill count are hidden.
			/// </summary>
			public void OnPageShow()
			{
				List<SkillBean> beans = SdConfig.Instance.shSkill.GetSortedUpgradableSkill();
				for (int i = 0; i < beans.Count; i++)
				{
					skillItems[i].SetSkill(beans[i]);
					skillItems[i].OnShow();
				}

				for (int i = beans.Count; i < skillItems.Count; i++)
				{
					skillItems[i].Hide();
				}
				// The first item is chosen without the animation, so the detail panel shows its
				// information and upgrade cost as soon as the page opens.
				skillItems[0].Choose(false);//初始显示第一个的价格
				scrollView.Reset();
			}
			
			public void OnPageClose(){}
			public void Update(){}
		}
		
		class SkillItem
		{
			Transform gp;
			SkillBean skillBean;
			SkillDetail skillDetail;
			GameObject iconLock;
			GameObject lockMask;
			UISprite iconSkill;
			GameObject iconChoose;
			System.Action unChooseAll;
			PageSkill page;
			public SkillItem(Transform gp, SkillDetail detail, System.Action unChooseAll, PageSkill page)
			{
				this.gp = gp;
				skillDetail = detail;
				this.unChooseAll = unChooseAll;
				this.page = page;
				
				iconLock = gp.Find("skill_lock2").gameObject;
				lockMask = gp.Find("mask").gameObject;
				iconSkill = gp.FindComponent<UISprite>("skill");
				iconChoose = gp.Find("skill_skillSlot2").gameObject;
				
				GameObjectHelper.AddButtonScript(gp.gameObject,() =>
				{
					Choose();
				}, GameObjectHelper.BtnType.Normal,false);
			}
			
			/// <summary>
			/// Tapping an item plays the animation, while OnPageShow passes false. Clearing all
			/// items first leaves exactly one highlight.
			/// </summary>
			public void Choose(bool playSkillAnimation = true)
			{
				unChooseAll();
				skillDetail.SetSkill(skillBean);
				if (playSkillAnimation)
				{
					page.PlaySkillAnimation(skillBean);
				}
				iconChoose.active = true;
			}
			
			public void UnChoose()
			{
				iconChoose.active = false;
			}
			
			public void SetSkill(SkillBean bean)
			{
				skillBean = bean;
				iconLock.active = false;
				iconSkill.spriteName = string.Format("f_{0}", bean.id);
			}
			
			public void Hide()
			{
				gp.gameObject.SetActiveRecursively(false);
			}
			
			/// <summary>
			/// An item without a skill hides itself. Otherwise, locked skills show the lock icon
			/// and mask and drop to 0.7 opacity, and unlocked skills return to full opacity.
			/// </summary>
			public void OnShow()
			{
				if (skillBean == null)
				{
					Hide();
					return;
				}
				bool CurSkillUnlock = Database.BFPlayer.IsSkillUnLock(skillBean);//解锁的技能
				lockMask.active = iconLock.active = !CurSkillUnlock;
				if (CurSkillUnlock)
				{
					iconSkill.alpha = 1f;
				}
				else
				{
					iconSkill.alpha = 0.7f;
				}
			}
		}
		
		class SkillDetail
		{
			Transform gp;
			Transform gpUpgrade;//技能升级
			Transform gpUnlockCondition;//技能解锁
			UILabel lbDesc;
			UILabel lbSkillName;
			UILabel lbUnlockCon0;
			UILabel lbUnlockCon1;
			UILabel lbAttrAdd;
			SkillBean skillBean;
			UISlider red;//升级前
			UISlider green;//升级后
			Transform gpUpgradeBtn;
			UILabel lbUpgradeCost;
			PageSkill page;
			public SkillDetail(Transform gp, PageSkill page)
			{
				this.gp = gp;
				this.page = page;
				lbAttrAdd = gp.FindComponent<UILabel>("power/skill_num");//-此处为加值
				lbUpgradeCost = gp.FindComponent<UILabel>("skill_upgrade/skill_upgrade/skill_num");//-升级价格标示
				gpUpgradeBtn = gp.Find("skill_upgrade/skill_upgrade");
				lbDesc = gp.FindComponent<UILabel>("board_desc/skill_txt");
				lbSkillName = gp.FindComponent<UILabel>("board_desc/skill_title");//-技能名称
				gpUnlockCondition = gp.Find("skill_unlock");
				gpUpgrade = gp.Find("skill_upgrade");
				lbUnlockCon0 = gp.FindComponent<UILabel>("skill_unlock/skill_power");
				lbUnlockCon1 = gp.FindComponent<UILabel>("skill_unlock/skill_speed");
				red = gp.FindComponent<UISlider>("power/skill_progress_red");
				green = gp.FindComponent<UISlider>("power/skill_progress_green");
				
				// The unlock button opens the training dialog, and the upgrade button runs
				// BtnUpgradeSkill.
				GameObjectHelper.AddButtonScriptInChild(gp, "skill_unlock/skill_unlock/skill_btn_red",() =>
				                                        {
					PageManager.Instance.Show<DialogSkillTrain>();
				},GameObjectHelper.BtnType.Normal,false);
				
				GameObjectHelper.AddButtonScriptInChild(gp, "skill_upgrade/skill_upgrade/skill_btn_red",BtnUpgradeSkill,
				                                        GameObjectHelper.BtnType.None, false);
			}
			
			/// <summary>
			/// The cost is the next level's silver. The upgrade, sound, redraw and logging happen
			/// only when ChangeSilver succeeds. The level is raised before SetSkill runs, so the
			/// redraw reads the new current and next levels.
			/// </summary>
			void BtnUpgradeSkill()
			{
				UpgradeBean upgradeBean = SdConfig.Instance.shUpgrade.GetNextLevelBean(skillBean.id);

				if (BFController.Instance.ChangeSilver(-upgradeBean.silver, string.Empty))
				{
					SoundManager.Instance.Play("sfx/fx_levelup");

					Database.BFSkill.UpgradeSkill(skillBean.id);
					SetSkill(skillBean);
					page.PlaySkillAnimation(skillBean);
					Singleton<FlurryLogger>.Instance.Upgrade_Skill();
					Singleton<FlurryLogger>.Instance.Silver_Consume("upgrade_skill", upgradeBean.silver.ToString());
				}
			}
			
			public void SetSkill(SkillBean bean)
			{
				skillBean = bean;
				lbSkillName.text = bean.name;
				lbDesc.text = bean.desc;
				// Both groups are shown first; SetUpgrade or SetLock then hides whichever one does
				// not apply.
				GameObjectHelper.UIShow(gpUpgradeBtn);
				GameObjectHelper.UIShow(gpUnlockCondition);
				if (Database.BFPlayer.IsSkillUnLock(bean))
				{
					SetUpgrade();
				}
				else
				{
					SetLock();
				}
			}
			
			void SetUpgrade()
			{
				GameObjectHelper.UIShow(gpUpgrade);
				GameObjectHelper.UIHide(gpUnlockCondition);
				UpgradeBean curBean = SdConfig.Instance.shUpgrade.GetPlayerCurrentLevelBean(skillBean.id);
				// The bars are fractions of maxSkillHarm, and multiplying by 1d keeps the division
				// in floating point. For example, with a maximum of 200, a current harm of 50
				// fills red to 0.25 and a next harm of 60 fills green to 0.3.
				red.value = (float) (curBean.harm * 1d / Database.ShUpgrade.maxSkillHarm);
				// At max level, the upgrade group, unlock group and button are all hidden, and
				// only the current harm is shown.
				if (Database.BFSkill.IsMaxLevel(skillBean.id))
				{
					GameObjectHelper.UIHide(gpUpgrade);
					GameObjectHelper.UIHide(gpUnlockCondition);
					GameObjectHelper.UIHide(gpUpgradeBtn);
					green.value = 0;
					lbAttrAdd.text = string.Format("[FF3820]{0}[-]", curBean.harm);
				}
				else
				{
					GameObjectHelper.UIShow(gpUpgradeBtn);
					UpgradeBean nextBean = SdConfig.Instance.shUpgrade.GetNextLevelBean(skillBean.id);
					green.value = (float)(nextBean.harm * 1d / Database.ShUpgrade.maxSkillHarm);
					lbUpgradeCost.text = nextBean.silver.ToString();
					// Example: a current harm of 50 and a next harm of 57 read 50(+7.0), with the
					// gain in green.
					lbAttrAdd.text = string.Format("[FF3820]{0}([-][71ff34]+{1:F1}[-][FF3820])[-]", curBean.harm, nextBean.harm - curBean.harm);
				}
			}
			
			/// <summary>
			/// unlock is a comma list of thresholds in STRENGTH, SPEED, STAMINA, HEALTH order, and
			/// only positive entries are shown. The first goes to the first label, the second to
			/// the second label, and any further entries are logged as errors. For example,
			/// "0,30,0,20" reads SPEED&gt;30 and HEALTH&gt;20.
			/// </summary>
			void SetLock()
			{
				GameObjectHelper.UIHide(gpUpgrade);//+数字的
				GameObjectHelper.UIShow(gpUnlockCondition);//解锁的标示
				string[] attrNames = new string[4]{"STRENGTH", "SPEED", "STAMINA", "HEALTH"};
				int index = 0;
				// Cleared so that a skill with a single condition does not keep the second line
				// from the previously shown skill.
				lbUnlockCon1.text = string.Empty;
				int[] conditions = player.Util.StringHelper.Split2IntegerArray(skillBean.unlock, ',');
				for (int i = 0; i < conditions.Length; i++)
				{
					if (conditions[i] > 0)
					{
						if (index == 0)
						{
							lbUnlockCon0.text = string.Format("{0}>{1}", attrNames[i], conditions[i]);
						}
						else if (index == 1)
						{
							lbUnlockCon1.text = string.Format("{0}>{1}", attrNames[i], conditions[i]);
						}
						else
						{
							Debug.LogError("skill unlock conditions exceed 2!");
						}
						index++;
					}
				}
			}
		}
	}
}
