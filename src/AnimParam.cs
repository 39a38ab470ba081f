/*
 * Holds the string names of animator parameters and states for fighting, ground, clinch, walking
 * and dodging, plus static helpers that map a direction or an attack name onto one of these names.
 * Move and MoveJump turn a PlayerDirection into a walk or dodge name. HaveNormalAttackMove,
 * IsAttackMove and IsFootAttack classify action names by exact string match. Attack2HittedName
 * builds the defender's hit-reaction name from an attacker's name, using IsAttackMove first to
 * recognise the _move variants.
 */
using Player;
using System.Reflection;
using UnityEngine;

public class AnimParam
{
    public const string t_to_idle_fighting = "t_to_idle_fighting";
    public const string isready = "isready";

    public const string attack_hook_right = "attack_hook_right";
    public const string attack_jab_left = "attack_jab_left";
    public const string attack_hook_left = "attack_hook_left";
    public const string attack_jab_right = "attack_jab_right";
    public const string attack_uppercut_right = "attack_uppercut_right";
    public const string attack_uppercut_left = "attack_uppercut_left";
    public const string attack_upperkick_right = "attack_upperkick_right";
    public const string attack_upperkick_left = "attack_upperkick_left";
    /// <summary>
    /// Identifiers and values differ from here on: the aggressor_ and defender_ identifiers hold
    /// attack_ and defence_ strings, so any match against animator names must use the value, not
    /// the identifier.
    /// </summary>
    public const string aggressor_ground_idle = "attack_idle_ground";
    public const string defender_ground_idle = "defence_idle_ground";
    public const string attack_ground_left_jab = "attack_ground_left_jab";
    public const string defender_ground_hitted_left_jab = "defence_hitted_ground_left_jab";
    public const string attack_ground_right_jab = "attack_ground_right_jab";
    public const string defender_ground_hitted_right_jab = "defence_hitted_ground_right_jab";
    public const string attack_hitted_ground_left_jab = "attack_hitted_ground_left_jab";
    public const string defender_attack_ground_left_jab = "defence_ground_left_jab";
    public const string attack_hitted_ground_right_jab = "attack_hitted_ground_right_jab";
    public const string defender_attack_ground_right_jab = "defence_ground_right_jab";
    public const string defence_dodge ="defence_dodge";
    public const string walk_back = "walk_back";
    public const string walk_left = "walk_left";
    public const string walk_right = "walk_right";
    public const string walk_front = "walk_front";

    public const string dodge_back = "attack_dodge_back";
    public const string dodge_front = "attack_dodge_front";
    public const string dodge_left = "attack_dodge_left";
    public const string dodge_right = "attack_dodge_right";
    public const string t_stop_move = "t_stop_move";

    public const string defence_ground_up_move = "defence_ground_up_move";
    public const string attack_clinch_hold_move = "attack_clinch_hold_move";
    public const string attack_clinch_push_move = "attack_clinch_push_move";
    public const string attack_ground_up_move = "attack_ground_up_move";
    public const string defence_clinch_hold_move = "defence_clinch_hold_move";
    public const string defence_clinch_pushed_back_move = "defence_clinch_pushed_back_move";

    private static FieldInfo[] _fieldInfos;

    public static AnimParam Instance = new AnimParam();
    /// <summary>
    /// Each access calls GetFields again and overwrites the cache field. The result holds every
    /// public field, which includes all the constants above and the static Instance field.
    /// </summary>
    public static FieldInfo[] FieldInfos {
        get {
            _fieldInfos = Instance.GetType().GetFields();
            return _fieldInfos;
        }
    }

    /// <summary>
    /// Example: attack_jab_left_move is recognised by IsAttackMove and loses its last five
    /// characters, giving attack_jab_left. Its first six characters (attack) are then replaced,
    /// giving defence_hitted_jab_left, which the jab rule below collapses to defence_hitted_jab.
    /// attack_hook_left gives defence_hitted_hook_left unchanged. Inputs shorter than six
    /// characters make Substring throw.
    /// </summary>
    public static string Attack2HittedName(string attack)
    {
        if (IsAttackMove(attack))
        {
            //去掉对应的_move
            attack = attack.Substring(0, attack.Length - 5);
        }
        //将attack_替换为hitted
        var hitted = "defence_hitted" + attack.Substring(6);
        //如果是attack_jab_left，将后面的_left去掉
        if (hitted.StartsWith("defence_hitted_jab"))
        {
            hitted = "defence_hitted_jab";
        }
        //如果是attack_uppercut_left，将后面的_left去掉
        if (hitted.StartsWith("defence_hitted_uppercut"))
        {
            hitted = "defence_hitted_uppercut";
        }
        return hitted;
    }

    /// <summary>
    /// Only the two upperkick names count as foot attacks; every other string, including unknown
    /// ones, returns false.
    /// </summary>
    public static bool IsFootAttack(string animParm)
    {
        switch (animParm) {
            case attack_upperkick_left:
            case attack_upperkick_right:
                return true;
            default:
                    return false;
        }
    }

	public static string Move(PlayerDirection dir)
	{
		string key;
		switch(dir)
		{
		case PlayerDirection.BACK:
			key = walk_back;
			break;
		case PlayerDirection.FORWARD:
			key = walk_front;
			break;
		case PlayerDirection.LEFT:
			key = walk_left;
			break;
		case PlayerDirection.RIGHT:
			key = walk_right;
			break;
		default:
			key = walk_back;
			break;
		}
        // UnityEngine.Random.Range with ints excludes the upper bound, so the suffix is 2 or 3,
        // giving for example walk_front2 or walk_front3.
        key = key + Random.Range(2, 4);
		return key;
	}
	
	public static string MoveJump(PlayerDirection dir)
	{
		string key;
		switch(dir)
		{
		case PlayerDirection.BACK:
			key = dodge_back;
			break;
		case PlayerDirection.FORWARD:
			key = dodge_front;
			break;
		case PlayerDirection.LEFT:
			key = dodge_left;
			break;
		case PlayerDirection.RIGHT:
			key = dodge_right;
			break;
		// Directions other than the four listed fall back to walk_back, which here is returned
		// without a numeric suffix.
		default:
			key = walk_back;
			break;
		}
		return key;
	}
    /// <summary>
    /// True only for the six plain punch names, which are exactly the names whose _move variants
    /// IsAttackMove accepts.
    /// </summary>
    public static bool HaveNormalAttackMove(string action) {
        switch(action) {
            case AnimParam.attack_hook_left:
            case AnimParam.attack_hook_right:
            case AnimParam.attack_jab_left:
            case AnimParam.attack_jab_right:
            case AnimParam.attack_uppercut_left:
            case AnimParam.attack_uppercut_right:
                return true;
            default:
                return false;
        }
    }

	/// <summary>
	/// Matches only the six punch names with a _move suffix; Attack2HittedName relies on this to
	/// know when the trailing five characters can be dropped.
	/// </summary>
	public static bool IsAttackMove(string action)
	{
		switch(action)
		{
            case "attack_hook_left_move":
            case "attack_hook_right_move":
            case "attack_jab_left_move":
            case "attack_jab_right_move":
            case "attack_uppercut_left_move":
            case "attack_uppercut_right_move":
            return true;
		default:
			return false;
		}
	}
}
