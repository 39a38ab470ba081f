/*
 * Runs a data-driven tutorial in which each step number maps to a config bean whose Type selects
 * what to show or change in the fight. TriggerTutor checks that tutorials are on and not finished,
 * and that the bean's Panel matches the current page. SetTutor then loads the bean for the
 * persisted step and dispatches on its Type. Some steps finish at once through MoveNext, some
 * after a coroutine delay, and others wait for Signal to receive their WaitSignal. MoveNext bumps
 * the persisted step and calls TriggerTutor again, so chains of immediate steps run recursively
 * within one call, all sharing currentBean.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using player;
using player.Util;
using UI;
using UI.DALMEDOR;
using UnityEngine;
using Database;
using brinenor.scene;
using brinenor.ui;
using playerstate;
using jalriNor.Cs;
using jalriNor.Unity;
using Game;
using PageGamePlayWidget = UI.PageGamePlayWidget;

public class TutorialManager : SingletonScript<TutorialManager> 
{
    /// <summary>
    /// Null until the first SetTutor; Signal ignores everything before then.
    /// </summary>
    private TutorialBean currentBean;
    public int step = 0;
    /// <summary>
    /// When false, TriggerTutor hides and reports no tutorial regardless of progress.
    /// </summary>
    public bool on = true;
    /// <summary>
    /// Values compared against a bean's Type string in SetTutor and Signal.
    /// </summary>
    private class TutorType
    {
        public const string gestures                = "gestures";
        public const string icon                    = "icon";
        public const string dialogue_common         = "dialogue_common";
        public const string dialogue_clinch         = "dialogue_clinch";
        public const string dialogue_hp_mp          = "dialogue_hp_mp";
        public const string dialogue_doge           = "dialogue_doge";
        public const string wait_signal             = "wait_signal";
        public const string finish_tutor            = "finish_tutor";
        public const string set_skill               = "set_skill";
        public const string delay                   = "delay";
        public const string enemy_attack            = "enemy_attack";
        public const string switch_input            = "switch_input";
        public const string ko_punch                = "ko_punch";
        public const string filter_input            = "filter_input";
        public const string must_hit_enemy          = "must_hit_enemy";
        public const string dialogue_move           = "dialogue_move";
        public const string icon_tip                = "icon_tip";
        public const string turn_AI                 = "turn_AI";
        public const string text_tip                = "text_tip";
        public const string tutor_start             = "tutor_start";
    }

    private PageTutor pageTutor { get { return PageManager.Instance.GetPage<PageTutor>(); } }

    public void Signal(string signal)
    {
        if (!DoodlePlatform.isOpenTutorial())
            return;

        if (currentBean == null)
        {
            return;
        }

        // Runs before the dispatch because the handlers may call MoveNext, which replaces
        // currentBean; checked afterwards, the signal would be matched against the next step.
        ProcessDodge(signal);
        switch (currentBean.Type)
        {
            case TutorType.gestures:
                HandleGestureSignal(signal);
                break;

            case TutorType.finish_tutor:
                HandleFinishSignal(signal);
                break;

            default:
                HandleWaitSignal(signal);
                break;
        }
    }

    private void HandleGestureSignal(string signal)
    {
        // Compares the stored WaitSignal untrimmed, unlike the other handlers, which trim it.
        if (signal != currentBean.WaitSignal) return;
        pageTutor.SetGestureGreen(currentBean.Widgets.Trim());
        MoveNext();
    }

    private void HandleFinishSignal(string signal)
    {
        if (signal == currentBean.WaitSignal.Trim())
        {
            // Advances first, then kills the player in context2 outright.
            MoveNext();
            GameContext.Instance.context2.playerHealth.InstantDead();
        }
    }

    private void HandleWaitSignal(string signal)
    {
        if (signal == currentBean.WaitSignal.Trim())
        {
            MoveNext();
        }
    }

    /// <summary>
    /// Acts only on the signal the current step waits for. For example, enemy_attack_at_dodge drops
    /// time scale to 0.15 and starts TweenTimeScale(0, 1.5), player_dodge uses 0.2 and (0, 3), and
    /// player_attack resumes the loop and leaves time scale at 0.3.
    /// </summary>
    private void ProcessDodge(string signal)
    {
        if (signal != currentBean.WaitSignal.Trim()) return;
        switch (signal)
        {
            case "enemy_attack_at_dodge":
                GameLoop.Instance.TimeScale = 0.15f;
                GameLoop.Instance.TweenTimeScale(0f, 1.5f);
                break;
            case "swipe_left":
                GameLoop.Instance.Resume();
                break;

            case "player_dodge":
                GameLoop.Instance.TimeScale = 0.2f;
                GameLoop.Instance.TweenTimeScale(0f, 3);
                break;

            case "player_attack":
                GameLoop.Instance.Resume();
                GameLoop.Instance.TimeScale = 0.3f;
                break;
        }
    }

    /// <summary>
    /// 触发教程函数
    /// </summary>
    /// <param name="hideTutorUI">是否隐藏教程UI</param>
    /// <returns>是否有教程</returns>
    public bool TriggerTutor(bool hideTutorUI = true)
    {
        if (!on)
        {
            HideTutor();
            return false;
        }

        if (hideTutorUI)
        {
            PageManager.Instance.Show<PageTutor>();
        }

        // A step whose bean is missing or whose Panel names another page counts as no tutorial,
        // and the step is not advanced.
        if (BFTutorial.IsFinished || !IsCurrentPanelHasTutor())
        {
            HideTutor();
            return false;
        }

        SetTutor(BFTutorial.Step);

        return true;
    }

    void HideTutor()
    {
        PageManager.Instance.Show<PageTutor>();
    }

    /// <summary>
    /// True only if a bean exists for the persisted step and its Panel equals the prefabName of the
    /// page now shown.
    /// </summary>
    bool IsCurrentPanelHasTutor()
    {
        var bean = SdConfig.Instance.shTutorial.GetBean(BFTutorial.Step);
        if (bean == null)
        {
            Debug.Log("bean null: " + BFTutorial.Step);
            return false;
        }
        if (PageManager.Instance.CurrentPage == null)
        {
            Debug.Log("null page");
            return false;
        }

        return bean.Panel == PageManager.Instance.CurrentPage.prefabName;
    }

    /// <summary>
    /// Expects a bean for the step; TriggerTutor checks that first, so a call from elsewhere with a
    /// missing bean throws here.
    /// </summary>
    void SetTutor(int step)
    {
        currentBean = SdConfig.Instance.shTutorial.GetBean(step);
        this.step = currentBean.Step;

        Singleton<FlurryLogger>.Instance.TutorialEnter(step);

        switch (currentBean.Type)
        {
            case TutorType.tutor_start:
                SetTutorStart();
                break;

            case TutorType.text_tip:
                // Stops every coroutine on this object first, so a text tip or delay from an
                // earlier step cannot fire MoveNext again.
                StopAllCoroutines();
                StartCoroutine(SetTextTip());
                break;

            case TutorType.turn_AI:
                SetTurnAI();
                break;

            case TutorType.gestures:
                SetGestures();
                break;

            case TutorType.icon_tip:
                SetIconTip();
                break;

            case TutorType.enemy_attack:
                SetEnemyAttack();
                break;

            case TutorType.icon:
                SetIcon();
                break;

            case TutorType.dialogue_common:
                SetDialogue();
                break;

            case TutorType.dialogue_clinch:
                SetTryClinchDialogue();
                break;

            case TutorType.dialogue_hp_mp:
                SetDialogueHPMP();
                break;

            case TutorType.dialogue_doge:
                SetDialogueDodge();
                break;

            case TutorType.dialogue_move:
                SetDialogueMove();
                break;
            case TutorType.delay:
                StopAllCoroutines();
                StartCoroutine(DelayMoveNext(currentBean.Second));
                break;

            case TutorType.set_skill:
                SetSKill();
                break;

            case TutorType.switch_input:
                // Second doubles as a flag here: any non-zero value turns finger input on.
                SwitchPlayerInput(currentBean.Second != 0);
                break;

            case TutorType.ko_punch:
                SetKOPunch();
                break;

            case TutorType.filter_input:
                SetFilterInput();
                break;

            case TutorType.must_hit_enemy:
                SetMustHitEnemy();
                break;
            #region ignore

            // These types set nothing up; Signal advances them when their WaitSignal arrives.
            case TutorType.wait_signal:
                break;

            case TutorType.finish_tutor:
                break;
                #endregion
        }

        // Reads currentBean when it runs, so after a step that advanced at once it applies the
        // buttons of the newest step reached, not those of the step set up above.
        SetDefence2SkillButtons();
    }
    
    void SetTutorStart()
    {
        PageManager.Instance.Show<PageTutorStart>();
    }

    /// <summary>
    /// Shows the tip text, waits Second seconds, then advances.
    /// </summary>
    IEnumerator SetTextTip()
    {
        pageTutor.ShowTipsDesc(currentBean.Text);
        yield return new WaitForSeconds(currentBean.Second);
        MoveNext();
    }
    void SetTurnAI()
    {
        // Any non-zero Second enables the enemy's attack branch and standing defence node, and
        // zero disables both; AIEnemy must be an AIBoxerBehaviorTree for the casts to succeed.
        bool enable = (currentBean.Second != 0);
        ((AIBoxerBehaviorTree)GameContext.Instance.AIEnemy).attackBranch.enable = enable;
        ((AIBoxerBehaviorTree)GameContext.Instance.AIEnemy).standDefenceNode.enable = enable;
        MoveNext();
    }

    void SetGestures()
    {
        string widgetName = currentBean.Widgets.Trim();
        pageTutor.ShowUI(widgetName);
        pageTutor.ShowTipsDesc(currentBean.Text);
    }

    /// <summary>
    /// Same display as gestures, but the step is advanced by the default wait handler, so no widget
    /// turns green.
    /// </summary>
    void SetIconTip()
    {
        string widgetName = currentBean.Widgets.Trim();
        PageTutor pageTutor = PageManager.Instance.GetPage<PageTutor>();
        pageTutor.ShowUI(widgetName);
        pageTutor.ShowTipsDesc(currentBean.Text);
    }
    
    void SetMustHitEnemy()
    {
        GameContext.Instance.isMustHitEnemy = (currentBean.Second != 0);
        MoveNext();
    }

    /// <summary>
    /// Parses SkillButtons as an InputSignal name ignoring case, so " none " trims and parses to
    /// InputSignal.None; an unknown name is logged and also falls back to None. The step advances
    /// either way.
    /// </summary>
    void SetFilterInput()
    {
        InputSignal signal;
        try
        {
            signal = (InputSignal)Enum.Parse(typeof(InputSignal), currentBean.SkillButtons.Trim(), true);
            GameContext.Instance.context1.playerController.filterInput = signal;
        }
        catch (Exception)
        {
            Debug.LogError(string.Format("{0} convert to InputSignal Error", currentBean.SkillButtons.Trim()));
            GameContext.Instance.context1.playerController.filterInput = InputSignal.None;
        }
        MoveNext();
    }
   
    void SetKOPunch()
    {
        GameContext.Instance.isKoPunch = (currentBean.Second != 0);
        MoveNext();
    }
    /// <summary>
    /// Also clears pending attack input and returns the player to the ready animation before
    /// advancing.
    /// </summary>
    void SwitchPlayerInput(bool on)
    {
        FingerGestureInput.Instance.on = on;
        GameContext.Instance.context1.playerController.ClearAttackInput();
        GameContext.Instance.context1.stateSystem.GoReadyAnimState();
        MoveNext();
    }
    /// <summary>
    /// Resets the player to the ready animation with empty queues, then forces the enemy straight
    /// into the Attacking state with a right jab.
    /// </summary>
    void SetEnemyAttack()
    {
        
        GameContext.Instance.context1.playerController.ClearAllQueue();
        GameContext.Instance.context1.stateSystem.GoReadyAnimState();
        GameContext.Instance.context2.playerController.ClearAllQueue();
        GameContext.Instance.context2.stateSystem.machine.ChangeState(PlayerState.Attacking, "attack_jab_right");
        MoveNext();
    }

    /// <summary>
    /// Text holds comma-separated skill IDs, each trimmed, which are passed to the player's skill
    /// setup.
    /// </summary>
    void SetSKill()
    {
        var skillIDs = currentBean.Text.Split2StringTrim(',');
        GameContext.Instance.context1.playerSkills.InitSkill(skillIDs, true);
        MoveNext();
    }

    IEnumerator DelayMoveNext(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        MoveNext();
    }

    /// <summary>
    /// Skipped during a clinch or outside a playing scene. Otherwise it closes the defence and
    /// skill widgets and reopens only those listed in SkillButtons: "defence, skills" shows both, a
    /// list naming neither leaves both closed, and unknown entries are ignored.
    /// </summary>
    void SetDefence2SkillButtons()
    {
        if (GameContext.Instance.isClinch) return;


        if(!SceneSwitcher.Instance.IsPlayingScene)return;


        string[] skillButtons = currentBean.SkillButtons.Split2StringTrim(',');

        PageGamePlayWidget.DefenceManager pageDefence = PageManager.Instance.GetPage<PageGamePlay>().GetWidget<PageGamePlayWidget.DefenceManager>();
        PageGamePlayWidget.SkillButtonManager pageSkillButton = PageManager.Instance.GetPage<PageGamePlay>().GetWidget<PageGamePlayWidget.SkillButtonManager>();
        pageDefence.OnPageClose();
        pageSkillButton.OnPageClose();

        for (int i = 0; i < skillButtons.Length; ++i)
        {
            string btn = skillButtons[i].Trim();
            switch (btn)
            {
                case "defence":
                    pageDefence.ShowBtnDefence();
                    break;
                case "skills":
                    pageSkillButton.OnPageClose();
                    pageSkillButton.ShowBtnSkills();
                    break;

            }
        }
    }

    void SetDialogueMove()
    {
        PageTutor pageTutor = PageManager.Instance.GetPage<PageTutor>();
        var move = pageTutor.GetWidget<PageTutor.MoveDialogue>();
        move.ShowDialogue();
    }
    void SetDialogueDodge()
    {
        PageTutor pageTutor = PageManager.Instance.GetPage<PageTutor>();
        var dodge = pageTutor.GetWidget<PageTutor.DodgeDialogue>();
        dodge.ShowDialogue();
    }
    void SetTryClinchDialogue()
    {
        PageTutor pageTutor = PageManager.Instance.GetPage<PageTutor>();
        var clinch = pageTutor.GetWidget<PageTutor.TryClinchDialogue>();
        clinch.ShowDialogue();
    }

    /// <summary>
    /// Shows the common dialogue built from the whole bean and pauses the game loop; the step then
    /// waits for its signal.
    /// </summary>
    void SetDialogue()
    {
        PageTutor pageTutor = PageManager.Instance.GetPage<PageTutor>();
        var window = pageTutor.GetWidget<PageTutor.TutorDialogue>();
        window.ShowDialogue(currentBean);

        GameLoop.Instance.Pause();
    }

    void SetDialogueHPMP()
    {
        PageTutor pageTutor = PageManager.Instance.GetPage<PageTutor>();
        var window = pageTutor.GetWidget<PageTutor.HPMPDialogue>();
        window.ShowDialogue();

        GameLoop.Instance.Pause();
    }

    void SetIcon()
    {
        PageTutor pageTutor = PageManager.Instance.GetPage<PageTutor>();
        pageTutor.ShowUI(currentBean.Widgets.Trim());
    }

    /// <summary>
    /// Logs the finished step, advances the persisted step and re-enters TriggerTutor, passing the
    /// current bean's IsHideTutorUIStepOver flag as its argument, where any non-zero value means
    /// true.
    /// </summary>
    void MoveNext()
    {
        Singleton<FlurryLogger>.Instance.Tutorial_Complete(BFTutorial.Step.ToString());
        BFTutorial.Step++;
        TriggerTutor(currentBean.IsHideTutorUIStepOver != 0);
    }

    /// <summary>
    /// True while the current step is a gestures step waiting for swipe_left.
    /// </summary>
    public bool IsCurrentWaitDodge()
    {
        return currentBean != null &&
               currentBean.Type == TutorType.gestures &&
               currentBean.WaitSignal == "swipe_left";
    }
}
