/*
 * Buffers combat input for one fighter and feeds it to the state system once per frame in
 * LateUpdate. Three queues hold pending work: hit reactions, skills and attacks. Each frame
 * handles at most one item, with hit reactions first, then skills, then attacks. Input and
 * InputSkill enqueue only while CanInput allows, and CanInput refuses whenever a queue is full, a
 * hit is pending, the game is not running or either fighter's health is zero. A skill stays queued
 * until ProcessInput accepts it, while an attack is dropped after a single try.
 */
using Config;
using Game;
using Game.GameLogic;
using Player;
using player;
using playerstate;
using brinenor.unity.extension;
using System;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

[RequireComponent(typeof(AnimatorController))]
public class PlayerController : BaseMonoBehaviour
{
	/// <summary>
	/// With a limit of one, a second attack press is refused by CanInput until LateUpdate has
	/// consumed the first.
	/// </summary>
	private const int MaxAttackQueueSize = 1;
	private const int MaxSkillQueueSize = 1;

    [HideInInspector]
    public PlayerContext context;
    private Queue<InputEvent> attackInputQueue = new Queue<InputEvent>(MaxAttackQueueSize);
	private Queue<InputEvent> skillInputQueue = new Queue<InputEvent>(MaxSkillQueueSize);
	private Queue<string> hittedQueue = new Queue<string>(4);
    public InputSignal filterInput = InputSignal.None;

	public void StartStateMachine() {
		this.context.stateSystem.StartStateMachine();
	}

    void LateUpdate()
    {
	    if (GameLoop.Instance.isGameOver)
	    {
		    return;
	    }
	    if (context == null)
	    {
            return;
        }
        if (context.playerHealth.CurrentHealth <= 0 || context.opponent.playerHealth.CurrentHealth <= 0)
        {
            return;
        }
	    
        // A pending hit throws away queued attacks and is processed on its own; returning here
        // leaves any queued skill for a later frame.
        if (hittedQueue.Count > 0)
        {
	        attackInputQueue.Clear();
	        string action = hittedQueue.Dequeue();
	        context.stateSystem.ProcessHitted(action);
	        ClearAttackInput();
            return;
        }

        if (skillInputQueue.Count > 0) {
			InputEvent item = skillInputQueue.Peek();
			bool isSuccess = context.stateSystem.ProcessInput(item.signal, item.parms);
			if (isSuccess) {
				skillInputQueue.Dequeue();
			}
			return;
		}
		if (attackInputQueue.Count > 0)
        {
            InputEvent item = attackInputQueue.Dequeue();
            context.stateSystem.ProcessInput(item.signal, item.parms);
        }
    }
    
	public bool Input(InputSignal signal, params object[] parms)
	{
	    
		if (!CanInput())
		{
			return false;
		}
		
		// When filterInput is set, only that one signal gets through; None turns the filter off.
		if (filterInput != InputSignal.None && signal != filterInput)
        {
            return false;
        }

		//hack 添加闪避输入
		if (context.isPlayer && !Database.BFTutorial.IsFinished && TutorialManager.Instance.IsCurrentWaitDodge()) {
			context.stateSystem.machine.ChangeState(PlayerState.Dodge);
			TutorialManager.Instance.Signal("swipe_left");
			return true;
		}
		// Attacks are refused while the opponent has a skill waiting.
		if (context.opponent.playerController.skillInputQueue.Count > 0) { // hack修改机制
			return false;
		}
    	InputEvent inputEvent = new InputEvent(signal, parms);
        attackInputQueue.Enqueue(inputEvent);
        return true;
    }

    public bool CanInput()
    {
	    if (!GameLoop.Instance.isGameStart || GameLoop.Instance.isGameOver)
	    {
		    return false;
	    }
        // Health is read from both GameContext contexts, not from this controller's own context.
        if (GameContext.Instance.context1.playerHealth.CurrentHealth <= 0 || GameContext.Instance.context2.playerHealth.CurrentHealth <= 0) {
            return false;
        }
        if (skillInputQueue.Count >= MaxSkillQueueSize || attackInputQueue.Count >= MaxAttackQueueSize || this.hittedQueue.Count > 0) {
            return false;
        }
        return true;
    }

	public bool InputSkill(InputSignal signal, params object[] parms) {

		if (!CanInput()) {
			return false;
		}

		skillInputQueue.Enqueue(new InputEvent(signal, parms));
		return true;
	}

	public void HittedInput(string attackAction)
	{
		if (GameLoop.Instance.isGameOver)
		{
			return;
		}

		this.hittedQueue.Enqueue(attackAction);
	}

    public void ClearAttackInput()
    {
        attackInputQueue.Clear();
    }

    public void ClearAllQueue()
    {
        attackInputQueue.Clear();
        hittedQueue.Clear();
		skillInputQueue.Clear();
    }

    // 按键事件
    public void BtnDefence(bool pressed) {
		if (GameLoop.Instance.isGameOver)
		{
			return;
		}
		// Both press and release clear queued skills and attacks first, so the defence signal
		// reaches CanInput with empty queues unless a hit is pending.
		skillInputQueue.Clear(); // 按下闪避, 防守清空前面输入的技能
        if (pressed) {
            ClearAttackInput();
            Input(InputSignal.Defence);
        }
        else
        {
            ClearAttackInput();
			Input(InputSignal.UnDefence);
        }
    }

	// 对外接口
	public void Play() {
		context.animatorController.Ready();
		context.animatorController.PlayReady();
    }

    public void PlayerLog(string message) {
        if (context.isPlayer) {
            print(message);
        }
    }
}

public class InputEvent {
    public InputSignal signal;
    public object[] parms;
	public long timeStamp;
	public InputEvent(InputSignal signal, object[] parms) {
		this.signal = signal;
		this.parms = parms;
        // Ticks of UTC time at creation; here only ToString reads it.
        this.timeStamp = System.DateTime.UtcNow.Ticks;
    }
	public override string ToString() {
		return string.Format("{0}, {1}", signal, timeStamp);
	}
}
