/*
 * Full-screen gameplay page. Its Initiate finds three debug labels, registers eighteen widgets and
 * routes btn_tap to FingerGestureInput. Other methods reach the widgets by type through GetWidget.
 * That lets Show set up the FPS readout and, when asked, start the 3-2-1 countdown, and it lets
 * the clinch and skill helpers hide or show groups of widgets together.
 */
using Config.Sheet;
using Game;
using Game.GameLogic;
using brinenor.ui;
using UI.PageGamePlayWidget;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class PageGamePlay : AbsFullScreenPage
    {
        public UILabel lbFps;
        public UILabel lbPlayerState;
        public UILabel lbEnemyState;

        public PageGamePlay()
            : base(UILife.Local, false, "gameplaypanel")
        {
        }

        /// <summary>
        /// Reports no previous page.
        /// </summary>
        public override AbsPage LastPage
        {
            get { return null; }
        }

        protected override void Initiate()
        {
            lbFps = panelTrans.FindComponent<UILabel>("lb_fps");
            lbPlayerState = panelTrans.FindComponent<UILabel>("lb_player_state");
            lbEnemyState = panelTrans.FindComponent<UILabel>("lb_enemy_state");

            RegisterWidget(new DebugWinLose(panelTrans));
            RegisterWidget(new PlayerStateLabel(lbPlayerState, lbEnemyState));
            RegisterWidget(new ScoreBoard(panelTrans.Find("score_board")));
            RegisterWidget(new BtnGameLoop(panelTrans));
            RegisterWidget(new ClinchTimeManager(panelTrans.Find("ground_time")));
            RegisterWidget(new SkillButtonManager(panelTrans));
            RegisterWidget(new DefenceManager(panelTrans));
            RegisterWidget(new GroundSkillDefenderQTE1(panelTrans.Find("ground_skill_defender_qte1")));
            RegisterWidget(new GroundSkillAggresorQTE1(panelTrans.Find("ground_skill_aggresor_qte1")));
            RegisterWidget(new BtnGroundDefence(panelTrans.Find("ground_defence")));
            RegisterWidget(new Round321Fight(panelTrans));
            RegisterWidget(new TryClinchQTE(panelTrans.Find("gameplay_baoshuai")));
            RegisterWidget(new GroundSkillEnergy(
                panelTrans.Find("ground_submission_2_player"), panelTrans.Find("ground_submission_2_enemy")));
            RegisterWidget(new PlayerStatusUI(panelTrans));
            RegisterWidget(new Round(panelTrans.Find("gameplay_round")));
            RegisterWidget(new DefenceClinchQTE(panelTrans.Find("ground_struggle")));
            RegisterWidget(new BloodMananger(panelTrans.Find("screen_blood")));
            RegisterWidget(new RoundPointManager(panelTrans.Find("gameplay_round_count")));
            InitButton("btn_tap", FingerGestureInput.Instance.BtnTap, GameObjectHelper.BtnType.None);
        }

        /// <summary>
        /// Ends the defender QTE and cancels or closes the clinch-related widgets. For
        /// GroundSkillDefenderQTE1 and GroundSkillEnergy it calls OnPageShow rather than a close
        /// method. It finishes by hiding the skill and defence buttons.
        /// </summary>
        public void HideClinchUI()
        {
            DefenderGroundSkillQTEManager.Instance.End();
            DefenderGroundSkillQTEManager.Instance.End();
            GetWidget<ClinchTimeManager>().Cancle();
            GetWidget<GroundSkillAggresorQTE1>().Close();
            GetWidget<GroundSkillDefenderQTE1>().OnPageShow();
            GetWidget<GroundSkillEnergy>().OnPageShow();
            GetWidget<TryClinchQTE>().Hide();
            GetWidget<BtnGroundDefence>().Close();
            GetWidget<DefenceManager>().OnPageClose();

            HideSkill2Defence();
        }

        public override void Show(params object[] parms)
        {
            DoodlePlatform.MoreGames();
            base.Show(parms);
            // With debugFPS set, the FPS monitor writes into lb_fps. Otherwise that label is
            // hidden.
            if (Release.debugFPS)
            {
                FpsMonitor.Instance.label = lbFps;
            }
            else
            {
                GameObjectHelper.UIHide(lbFps.transform);
            }
            // Show(true) starts the Round321Fight countdown. Calling it with no arguments, with a
            // non-bool first argument or with false skips the countdown.
            if (parms.Length > 0 && parms[0] is bool)
            {
                var startRound = parms[0] is bool ? (bool)parms[0] : false;
                if (startRound)
                {
                    GetWidget<Round321Fight>().RoundReady321Fight();
                }
            }
        }

        public void ShowSkill2Defence()
        {
            GetWidget<SkillButtonManager>().ShowBtnSkills();
            GetWidget<DefenceManager>().ShowBtnDefence();
        }

        /// <summary>
        /// Hides the skill and defence buttons through their OnPageClose methods. ShowSkill2Defence
        /// shows them again.
        /// </summary>
        public void HideSkill2Defence()
        {
            GetWidget<SkillButtonManager>().OnPageClose();
            GetWidget<DefenceManager>().OnPageClose();
        }
    }
}
