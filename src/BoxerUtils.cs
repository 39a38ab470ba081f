/*
 * Central lookup for boxer animation and AI states. The Strategy enum gives every move a numeric
 * code grouped by hundreds, and GetStrategyType folds those codes into coarse StrategyType
 * categories. Most Is* predicates answer their question by calling GetStrategyType, so changing a
 * case list there changes every predicate that uses that category. IsGym, IsDizzness, IsLeft and
 * IsRight test members directly instead, because their members either fall outside the categories
 * or cut across them. Everything is static; the only shared values are COEF_LOW_HEALTH and the
 * sSpeedUpStrategies array.
 */
using UnityEngine;
using Player;

public class BoxerUtils
{
    /// <summary>
    /// Start and end markers for each of the six punches (jab, hook and uppercut on each hand). The
    /// members take default values 0 to 11 in declaration order, so inserting one renumbers every
    /// member after it.
    /// </summary>
    public enum AttackEvent
    {
        jab_left_start, jab_left_end, jab_right_start, jab_right_end,
        hook_left_start, hook_left_end, hook_right_start, hook_right_end,
        uppercut_left_start, uppercut_left_end, uppercut_right_start, uppercut_right_end,
    }

    /// <summary>
    /// Public static and not readonly, so any code can reassign it at runtime and every reader sees
    /// the new value.
    /// </summary>
    public static float COEF_LOW_HEALTH = 0.8f;

    /// <summary>
    /// Codes are set explicitly and grouped by hundreds: 0s idle, 100s attacks (121-126 are the
    /// "down" variants), 200s blocks and broken guards, 300s dodges, 400s knockdowns, 500s walking,
    /// 600s standalone poses, 700s clinch, and 800s gym, rage punches and being hit. Because every
    /// value is explicit, adding a member does not shift existing codes. A new member is not
    /// categorised until GetStrategyType lists it.
    /// </summary>
    public enum Strategy
    {
        idle_stand = 0,
        idle_exciting = 1,
        idle_normal = 2,
        idle_ready = 3,

        attack_jab_left = 101,
        attack_jab_right = 102,
        attack_hook_left = 103,
        attack_hook_right = 104,
        attack_uppercut_left = 105,
        attack_uppercut_right = 106,

        back_attack_hook_left = 107,
        back_attack_hook_right = 108,
        back_attack_uppercut_left = 109,
        back_attack_uppercut_right = 110,

        attack_jab_left_down = 121,
        attack_jab_right_down = 122,
        attack_hook_left_down = 123,
        attack_hook_right_down = 124,
        attack_uppercut_left_down = 125,
        attack_uppercut_right_down = 126,

        block_left = 201,
        block_right = 202,
        block_normal = 203,

        block_broken = 204,
        block_broken_left = 205,
        block_broken_right = 206,
        head_back = 207,
        head_left = 208,
        head_right = 209,

        block_broken_back_0 = 211,
        block_broken_left_0 = 212,
        block_broken_right_0 = 213,

        dodge_left_01 = 301,
        dodge_left_02 = 302,
        dodge_left_03 = 303,
        dodge_right_01 = 304,
        dodge_right_02 = 305,
        dodge_right_03 = 306,

        knockdown_back = 401,
        knockdown_left = 402,
        knockdown_right = 403,

        walk_back = 501, walk_front = 502, walk_left = 503, walk_right = 504, walk_welcome = 505,
        walk_back_steps = 506, walk_front_steps = 507, walk_left_steps = 508, walk_right_steps = 509,


        relax = 601,
        t_pose = 602,
        showtime_goout = 603,
        win = 604,
        failed = 605,

        clinch_dizziness = 701,
        clinch_hug = 702,
        clinch_hugged = 703,
        clinch_hold = 704,
        clinch_hold_02 = 705,
        clinch_pinioned = 706,
        clinch_pinioned_02 = 707,
        clinch_push = 708,
        clinch_pushedback = 709,
        clinch_win = 710,
        clinch_recover = 717,
        clinch_recover_00 = 718,
        clinch_recover_01 = 719,
        clinch_recover_02 = 720,
        clinch_recover_03 = 721,
        clinch_recover_04 = 722,

        position_clinch_pushedback = 801,
        position_walk_welcome = 802,
        weighttraining_01 = 811,
        weighttraining_02 = 812,

        speedball_left_01 = 821,
        speedball_left_02 = 822,
        speedball_right_01 = 823,
        speedball_right_02 = 824,

        ragepunch01_hit = 825,
        ragepunch01_hited = 826,
        ragepunch02_hit = 827,
        ragepunch02_hited = 828,
        ragepunch03_hit = 829,
        ragepunch03_hited = 830,
        ragepunch04_hit = 831,
        ragepunch04_hited = 832,

        hitted_hook_left = 833,
        hitted_hook_right = 834,
        hitted_hook_left_01 = 835,
        hitted_hook_right_01 = 836,
        hitted_jab_left = 837,
        hitted_jab_right = 838,
        hitted_uppercut_left = 839,
        hitted_uppercut_right = 840,
    }

    /// <summary>
    /// GetStrategyType returns NONE (-1) for any strategy it does not list, so a caller cannot tell
    /// an unknown value from a deliberately uncategorised one.
    /// </summary>
    public enum StrategyType
    {
        NONE = -1,
        IDLE = 0,
        ATTACK = 1,
        BLOCK = 2,
        BLOCK_BROKEN = 3,
        DODGE = 4,
        KNOCKDOWN = 5,
        WALK = 6,
        RAGE = 7,
        HITTED = 8,
        RECOVER = 9,
        Clinch = 10
    }


    /// <summary>
    /// Grouping works by listing members explicitly rather than by numeric range, so only listed
    /// members are categorised. For example, clinch_recover (717) returns NONE while
    /// clinch_recover_00 to _04 (718-722) return RECOVER, and walk_welcome (505) returns NONE
    /// although its neighbours are WALK. Only hug, hugged, push and pushedback are Clinch.
    /// Dizziness, hold, pinioned, clinch_win, the 600s poses and the 800s gym and position codes
    /// all fall through to NONE.
    /// </summary>
    public static StrategyType GetStrategyType(Strategy strategy)
    {
        switch (strategy)
        {
            case Strategy.idle_exciting:
            case Strategy.idle_normal:
            case Strategy.idle_ready:
            case Strategy.idle_stand:
                return StrategyType.IDLE;
            case Strategy.attack_jab_left:
            case Strategy.attack_jab_right:
            case Strategy.attack_hook_left:
            case Strategy.attack_hook_right:
            case Strategy.back_attack_hook_left:
            case Strategy.back_attack_hook_right:
            case Strategy.back_attack_uppercut_left:
            case Strategy.back_attack_uppercut_right:
            case Strategy.attack_uppercut_left:
            case Strategy.attack_uppercut_right:
            case Strategy.attack_jab_left_down:
            case Strategy.attack_jab_right_down:
            case Strategy.attack_hook_left_down:
            case Strategy.attack_hook_right_down:
            case Strategy.attack_uppercut_left_down:
            case Strategy.attack_uppercut_right_down:
                return StrategyType.ATTACK;

            case Strategy.block_left:
            case Strategy.block_right:
            case Strategy.block_normal:
                return StrategyType.BLOCK;

            case Strategy.block_broken:
            case Strategy.block_broken_left:
            case Strategy.block_broken_right:
            case Strategy.head_back:
            case Strategy.head_left:
            case Strategy.head_right:
            case Strategy.block_broken_back_0:
            case Strategy.block_broken_left_0:
            case Strategy.block_broken_right_0:
                return StrategyType.BLOCK_BROKEN;

            case Strategy.dodge_left_01:
            case Strategy.dodge_left_02:
            case Strategy.dodge_left_03:
            case Strategy.dodge_right_01:
            case Strategy.dodge_right_02:
            case Strategy.dodge_right_03:
                return StrategyType.DODGE;

            case Strategy.knockdown_back:
            case Strategy.knockdown_left:
            case Strategy.knockdown_right:
                return StrategyType.KNOCKDOWN;

            case Strategy.walk_back:
            case Strategy.walk_front:
            case Strategy.walk_left:
            case Strategy.walk_right:
            case Strategy.walk_back_steps:
            case Strategy.walk_front_steps:
            case Strategy.walk_left_steps:
            case Strategy.walk_right_steps:
                return StrategyType.WALK;

            case Strategy.ragepunch01_hit:
            case Strategy.ragepunch01_hited:
            case Strategy.ragepunch02_hit:
            case Strategy.ragepunch02_hited:
            case Strategy.ragepunch03_hit:
            case Strategy.ragepunch03_hited:
            case Strategy.ragepunch04_hit:
            case Strategy.ragepunch04_hited:
                return StrategyType.RAGE;

            case Strategy.hitted_hook_left:
            case Strategy.hitted_hook_right:
            case Strategy.hitted_hook_left_01:
            case Strategy.hitted_hook_right_01:
            case Strategy.hitted_jab_left:
            case Strategy.hitted_jab_right:
            case Strategy.hitted_uppercut_left:
            case Strategy.hitted_uppercut_right:
                return StrategyType.HITTED;

            case Strategy.clinch_recover_00:
            case Strategy.clinch_recover_01:
            case Strategy.clinch_recover_02:
            case Strategy.clinch_recover_03:
            case Strategy.clinch_recover_04:            
                return StrategyType.RECOVER;

            case Strategy.clinch_hug:
            case Strategy.clinch_hugged:
            case Strategy.clinch_push:
            case Strategy.clinch_pushedback:
                return StrategyType.Clinch;
            default:
                return StrategyType.NONE;
        }
    }

    /// <summary>
    /// True only for clinch_recover_00 through clinch_recover_04; plain clinch_recover gives false
    /// because GetStrategyType maps it to NONE.
    /// </summary>
    public static bool IsRecover(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.RECOVER;
    }

    /// <summary>
    /// Tests the four speedball members directly because GetStrategyType returns NONE for them;
    /// weighttraining_01 and _02 give false here.
    /// </summary>
    public static bool IsGym(Strategy strategy)
    {
        var isGym = false;
        switch (strategy)
        {
            case Strategy.speedball_left_01:
            case Strategy.speedball_left_02:
            case Strategy.speedball_right_01:
            case Strategy.speedball_right_02:
                isGym = true;
                break;
        }
        return isGym;
    }

    public static bool IsIdle(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.IDLE;
    }

    public static bool IsAttack(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.ATTACK;
    }

    public static bool IsBlock(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.BLOCK;
    }

    public static bool IsHitted(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.HITTED;
    }

    public static bool IsBlockBroken(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.BLOCK_BROKEN;
    }

    public static bool IsDodge(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.DODGE;
    }

    public static bool IsRage(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.RAGE;
    }

    public static bool IsKnockDown(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.KNOCKDOWN;
    }

    public static bool IsWalk(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.WALK;
    }

    /// <summary>
    /// Compares against the single clinch_dizziness value, since GetStrategyType leaves it
    /// uncategorised.
    /// </summary>
    public static bool IsDizzness(Strategy strategy)
    {
        return strategy == Strategy.clinch_dizziness;
    }


    /// <summary>
    /// Covers only hug, hugged, push and pushedback; hold, pinioned and clinch_win give false.
    /// </summary>
    public static bool IsClinch(Strategy strategy)
    {
        return GetStrategyType(strategy) == StrategyType.Clinch;
    }

    /// <summary>
    /// Only the six forward left-hand attacks (normal and "down") give true. back_attack_hook_left
    /// and back_attack_uppercut_left reach the default and give false, as do all non-attack
    /// strategies. IsLeft and IsRight can therefore both be false for the same value, but never
    /// both true.
    /// </summary>
    public static bool IsLeft(Strategy strategy)
    {
        switch (strategy)
        {
            case Strategy.attack_jab_left:
            case Strategy.attack_hook_left:
            case Strategy.attack_uppercut_left:
            case Strategy.attack_jab_left_down:
            case Strategy.attack_hook_left_down:
            case Strategy.attack_uppercut_left_down:
                return true;
            case Strategy.attack_jab_right:
            case Strategy.attack_hook_right:
            case Strategy.attack_uppercut_right:
            case Strategy.attack_jab_right_down:
            case Strategy.attack_hook_right_down:
            case Strategy.attack_uppercut_right_down:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Mirror of IsLeft: true only for the six forward right-hand attacks; the right-hand back
    /// attacks and every other strategy give false.
    /// </summary>
    public static bool IsRight(Strategy strategy)
    {
        switch (strategy)
        {
            case Strategy.attack_jab_left:
            case Strategy.attack_hook_left:
            case Strategy.attack_uppercut_left:
            case Strategy.attack_jab_left_down:
            case Strategy.attack_hook_left_down:
            case Strategy.attack_uppercut_left_down:
                return false;
            case Strategy.attack_jab_right:
            case Strategy.attack_hook_right:
            case Strategy.attack_uppercut_right:
            case Strategy.attack_jab_right_down:
            case Strategy.attack_hook_right_down:
            case Strategy.attack_uppercut_right_down:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Holds the same sixteen members that GetStrategyType classifies as ATTACK, including the four
    /// back attacks. The array is public and static, so a change to one of its elements is seen by
    /// every caller.
    /// </summary>
    public static Strategy[] sSpeedUpStrategies = { 
		Strategy.attack_jab_left, Strategy.attack_jab_right, Strategy.attack_hook_left, Strategy.attack_hook_right, Strategy.attack_uppercut_left, Strategy.attack_uppercut_right, 
		Strategy.back_attack_hook_left, Strategy.back_attack_hook_right, Strategy.back_attack_uppercut_left, Strategy.back_attack_uppercut_right, 
		Strategy.attack_jab_left_down, Strategy.attack_jab_right_down, Strategy.attack_hook_left_down, Strategy.attack_hook_right_down, Strategy.attack_uppercut_left_down, Strategy.attack_uppercut_right_down,
	};
}
