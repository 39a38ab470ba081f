/*
 * Manages the two charged skill slots: slot 0 takes normal skills and slot 1 takes clinch skills.
 * InitSkill sorts the unlocked skills by type into shuffled queues that act as rings. Each slot
 * takes the head of its queue, and that head is moved to the back. Stamina is added to both slots,
 * with clinch scaled by a global factor, until each reaches its skill's cost. ReleaseSkill then
 * sends the mapped input signal to the player controller and loads the next skill from the ring
 * with empty stamina. Changes refresh the skill buttons only for the human player once the game
 * has started.
 */
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;
using Config.AnimConfig;
using jalriNor.Unity;
using brinenor.unity.extension;
using Database;
using UI.DALMEDOR;
using UI.PageGamePlayWidget;
using Game;
using brinenor.ui;
using Player;

/// <summary>
/// 玩家技能
/// </summary>
public class PlayerSkills : MonoBehaviour
{
    /// <summary>
    /// Index 0 holds a normal skill and index 1 a clinch skill; the SlotIdx value stored in each
    /// slot's idx is kept separately.
    /// </summary>
    private const int NormalSlot = 0;
    private const int ClinchSlot = 1;
    /// <summary>
    /// clinch   radge  normal
    /// </summary>
    [System.Serializable]
    public class SkillSlot
    {
        /// <summary>
        /// 技能类
        /// </summary>
        public SkillBean bean = null;//skill on/off
        /// <summary>
        /// 存储技能资源
        /// </summary>
        public int stamina = 0;
        /// <summary>
        /// 技能权重
        /// </summary>
        public int weight = 0;
        public int idx = 0;
        public SkillSlot(SkillBean bean)
        {
            Set(bean);
        }
        /// <summary>
        /// Fraction of the cost stored, clamped to 0..1: 30 stamina on a cost of 60 gives 0.5. A
        /// slot with no skill reads 0.
        /// </summary>
        public float FillAmount
        {
            get
            {
                if (bean == null)
                    return 0;
                return Mathf.Clamp01(stamina * 1.0f / bean.cost_mp);
            }
        }
        public bool IsReleasable
        {
            get
            {
                if (bean == null)
                    return false;
                // Exact equality can be reached because AddStamina caps stamina at cost_mp.
                return stamina == bean.cost_mp;
            }
        }

		/// <summary>
        /// 设置技能
        /// </summary>
        /// <param name="bean"></param>
        public void Set(SkillBean bean)
        {
            this.bean = bean;
            this.stamina = 0;
        }
        /// <summary>
        /// 增加技能资源
        /// </summary>
        /// <param name="acc"></param>
        /// <returns></returns>
        public bool AddStamina(int acc)
        {
            // A slot with no skill keeps zero stamina and never reports full.
            if (bean == null)
            {
                stamina = 0;
                return false;
            }
            this.stamina += acc;
            // Caps at the cost and returns true once full: 50 plus 20 on a cost of 60 stops at 60.
            if (this.stamina >= bean.cost_mp)
            {
                this.stamina = bean.cost_mp;
                return true;
            }
            return false;
        }

        public void Reset()
        {
            stamina = 0;
        }

    }
    /// <summary>
    /// 0 强攻  1  近战
    /// </summary>
    public SkillSlot[] slots = new SkillSlot[2];

	[HideInInspector]
	public PlayerContext context;
	
    private int chargeIdx = 0;

    private Queue<SkillBean> clinchSkillPool = new Queue<SkillBean>();
    private Queue<SkillBean> normalSkillPool = new Queue<SkillBean>();

	private SkillButtonManager skillButtonManager;
	/// <summary>
	/// Looked up from the game play page on first use, then cached.
	/// </summary>
	public SkillButtonManager SkillButtonManager
	{
		get
		{
			if(skillButtonManager == null){
				skillButtonManager = PageManager.Instance.GetPage<PageGamePlay>()
				.GetWidget<SkillButtonManager>();
			}
			return skillButtonManager;
		}
	}

    // Use this for initialization
    void Start()
    {
        context = GetComponent<PlayerContext>();
    }


    /// <summary>
    /// Empties the stamina in each slot but keeps the skills assigned to them.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i] != null)
                slots[i].Reset();
        }
        UpdateUI();
    }

    public void InitSkill(PlayerBean playerBean)
    {
        var skills = SdConfig.Instance.shSkill.GetUnlockSkill(playerBean);
        InitSkill(skills);
    }

   /// <summary>
   /// Rebuilds both slots and pools; ids with no config entry, or of a type other than normal or
   /// clinch, are dropped.
   /// </summary>
   public void InitSkill(string[] skills,bool isFullFill = false)
    {
		slots = new SkillSlot[2];
        normalSkillPool.Clear();
        clinchSkillPool.Clear();
        List<SkillBean> normalSkills = new List<SkillBean>();
        List<SkillBean> clinchSkills = new List<SkillBean>();
        for (int i = 0; i < skills.Length; i++)
        {
            var skill = SdConfig.Instance.shSkill.GetBean(skills[i]);
            if (skill == null)
                continue;
            if (skill.skill_type == (int)SkillType.Normal)
            {
                normalSkills.Add(skill);
            }
            else if (skill.skill_type == (int)SkillType.Clinch)
            {
                clinchSkills.Add(skill);
            }
        }
        // Shuffling gives each setup a random cycle order, and the queues then serve as rings.
        player.Util.ArrayHelper.Shuffle(normalSkills);
        player.Util.ArrayHelper.Shuffle(clinchSkills);
        foreach (var skill in normalSkills)
        {
            if (skill == null)
                jalriNor.Devs.Logger.D("normal: null");
            normalSkillPool.Enqueue(skill);
        }
        foreach (var skill in clinchSkills)
        {
            if (skill == null)
                jalriNor.Devs.Logger.D("clinch: null");
            clinchSkillPool.Enqueue(skill);
        }

        chargeIdx = 0;


        if (normalSkillPool.Count > 0)
        {
            // The head goes into the slot and moves to the back, so a pool of A, B, C leaves A in
            // the slot and the queue as B, C, A.
            slots[NormalSlot] = new SkillSlot(normalSkillPool.Peek());
            slots[NormalSlot].idx = (int)SlotIdx.Normal;
            var old = normalSkillPool.Dequeue();
            normalSkillPool.Enqueue(old);
        }
        else
        {
            // With no skill of this type, the slot holds null and never becomes releasable.
            slots[NormalSlot] = new SkillSlot(null);
        }
        if (clinchSkillPool.Count > 0)
        {
            slots[ClinchSlot] = new SkillSlot(clinchSkillPool.Peek());
            slots[ClinchSlot].idx = (int)SlotIdx.Clinch;
            var old = clinchSkillPool.Dequeue();
            clinchSkillPool.Enqueue(old);
        }
        else
        {
            slots[ClinchSlot] = new SkillSlot(null);
        }
        // A large amount fills any normal slot whose cost is up to 10000, and the clinch amount is
        // further scaled by its factor.
        if (isFullFill)
            AddStamina(10000);
        UpdateUI();
    }

    public void UpdateUI()
    {
        // Only the human-controlled fighter drives the skill buttons, and only after the game has
        // started.
        if (context.isPlayer && GameLoop.Instance.isGameStart)
        {
			SkillButtonManager.Update(this);
        }

    }
    /// <summary>
    /// 添加强攻与必杀
    /// </summary>
    /// <param name="acc"></param>
    public void AddStamina(int acc)
    {
        // Does nothing when every slot is already full.
        if (HasUnAwailable() == false)
            return;
        AddNormalSkillStamina(acc);
        AddClinchStamina(acc);
    }
    /// <summary>
    /// 添加强攻资源
    /// </summary>
    /// <param name="acc"></param>
    public void AddNormalSkillStamina(int acc)
    {
        slots[NormalSlot].AddStamina(acc);
        UpdateUI();
    }
    /// <summary>
    /// 添加近战资源
    /// </summary>
    /// <param name="acc"></param>
    public void AddClinchStamina(int acc)
    {
        // With a clinchMPFactor of 2, adding 10 puts 20 into the clinch slot.
        slots[ClinchSlot].AddStamina(acc * GlobalConfig.Instance.clinchMPFactor);
        UpdateUI();
    }
    /// <summary>
    /// 是否有技能未充满
    /// </summary>
    /// <returns></returns>
    public bool HasUnAwailable()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // A slot with no skill counts as not full, so this stays true while either pool is
            // empty.
            if (!slots[i].IsReleasable)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 是否有技能可用
    /// </summary>
    /// <returns></returns>
    public bool HasAwailable()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].IsReleasable)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 释放技能
    /// </summary>
    /// <param name="slotIdx"></param>
    /// <returns></returns>
    public bool ReleaseSkill(int slotIdx)
    {
        // Refuses an index past the array, an empty slot, a context that forbids release, or a
        // slot that is not yet full.
        if (slotIdx >= slots.Length || slots[slotIdx] == null || !context.CanReleaseSkill || !slots[slotIdx].IsReleasable)
        {
            return false;
        }
        var input = Str2Signal(slots[slotIdx].bean.id);
        // Skills with no mapped signal skip the controller; for mapped ones, a rejected input
        // returns false and leaves the slot untouched.
        if (input != player.InputSignal.None)
        {
            if (!context.playerController.InputSkill(input))
                return false;
        }

		if (slotIdx == NormalSlot)
		{
			// Loads the next skill from the ring and resets stamina: from B, C, A, B is set and
			// the queue becomes C, A, B. A pool with one skill gives the same skill back.
			slots[slotIdx].Set(normalSkillPool.Peek());
			var old = normalSkillPool.Dequeue();
			normalSkillPool.Enqueue(old);
		}
		else if (slotIdx == ClinchSlot)
		{
			slots[slotIdx].Set(clinchSkillPool.Peek());
			var old = clinchSkillPool.Dequeue();
			clinchSkillPool.Enqueue(old);
        }
        if(slots[slotIdx].bean == null)
            jalriNor.Devs.Logger.D("releaseSkill slots reset null");
        UpdateUI();
        return true;
    }

    /// <summary>
    /// 技能字符转换为输入信号量
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    public static player.InputSignal Str2Signal(string skill)
    {
        // Unknown ids map to None, which ReleaseSkill treats as needing no input.
        switch (skill)
        {
            case "clinch_1":
                return player.InputSignal.Clinch1;
            case "clinch_2":
                return player.InputSignal.Clinch2;
            case "ragepunch_1":
                return player.InputSignal.RagePunch1;
            case "ragepunch_2":
                return player.InputSignal.RagePunch2;
            case "ragepunch_3":
                return player.InputSignal.RagePunch3;
            case "ragepunch_4":
                return player.InputSignal.RagePunch4;
            case "ragepunch_5":
                return player.InputSignal.RagePunch5;
            case "ragepunch_6":
                return player.InputSignal.RagePunch6;
            default:
                return player.InputSignal.None;
        }
    }

    public UpgradeBean GetUpgradeBean(string skillID)
    {

        // Left and right versions of a strike share one upgrade entry; other ids pass through
        // unchanged.
        switch (skillID)
        {
            case "attack_jab_left":
            case "attack_jab_right":
                skillID = "jab";
                break;
            case "attack_hook_left":
            case "attack_hook_right":
                skillID = "hook";
                break;
            case "attack_uppercut_left":
            case "attack_uppercut_right":
                skillID = "uppercut";
                break;
            case "attack_upperkick_left":
            case "attack_upperkick_right":
                skillID = "upperkick";
                break;
        }
        // The level read from the player's data selects the matching upgrade row.
        var level = GameDataHelper.GetSkillLevel(context.playerBean, skillID);
        return SdConfig.Instance.shUpgrade.GetLevelBean(skillID, level);
    }

}
