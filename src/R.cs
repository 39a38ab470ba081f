/*
 * Groups the string keys the game looks up at runtime into nested classes of constants. Prefab and
 * Sound hold resource paths, Skill holds skill names, Nation holds country codes, LayerName and
 * Tags hold Unity layer and tag names, and ProfileType holds appearance slot names. SkillType and
 * CurrencyType hold integer codes instead. The members are const, so their values are compiled
 * into every place that references them.
 */
using System;

/// <summary>
/// 资源名，例如R.Prefab.bulletShell = "Prefabs/Shell";应使用R.Prefab.bulletShell这样的格式引用。
/// </summary>
public class R
{
    /// <summary>
    /// Resource paths. scene1 to scene3 are bare names rather than folder paths.
    /// </summary>
    public class Prefab
    {
        public const string bulletShell = "Prefabs/Shell";
        public const string bulletWithCam = "Prefabs/BulletWithCam";
        
        public const string blood = "Texiao/FX_Bloodshot_04";
        public const string bulletTrack = "Prefabs/BulletTrack";
        public const string rpgRocket = "Texiao/RPGRocket_Enemy";
        public const string target = "Prefabs/Character/EnemyStaticTarget";
        public const string metalBulletHole = "Texiao/BulletHoleEffect_02";
        
        
        public const string texiao_hit_light = "texiao/hit";
        public const string texiao_hit_light_big = "texiao/hit_big";
        public const string texiao_hit_defence = "texiao/defence_hit";
        public const string scene1 = "scene_1";
        public const string scene2 = "scene_2";
        public const string scene3 = "scene_3";
    }


    /// <summary>
    /// Sound effect paths, all under sfx/. Not every file name carries the fx_ prefix:
    /// fx_clapping_cheer1 and fx_clapping_cheer2 point to clapping_cheer1 and clapping_cheer2.
    /// </summary>
    public class Sound
    {
        public const string fx_cheer = "sfx/fx_cheer";
        public const string fx_cheer1 = "sfx/fx_cheer1";
        public const string fx_cheer2 = "sfx/fx_cheer2";
        public const string fx_cheer3 = "sfx/fx_cheer3";
        public const string fx_gold = "sfx/fx_gold";
        public const string fx_hit1 = "sfx/fx_hit1";
        public const string fx_hit2 = "sfx/fx_hit2";
        public const string fx_hit_heavy = "sfx/fx_hit_heavy";
        public const string fx_hit_light = "sfx/fx_hit_light";
        public const string fx_icon = "sfx/fx_icon";
        public const string fx_levelup = "sfx/fx_levelup";
        public const string fx_miss = "sfx/fx_miss";
        public const string fx_rope = "sfx/fx_rope";
        public const string fx_unlock = "sfx/fx_unlock";
        public const string v_good = "sfx/v_good";
        public const string v_perfect = "sfx/v_perfect";

        public const string v_fight = "sfx/v_fight";
        public const string v_ko = "sfx/v_ko";
        public const string v_win = "sfx/v_win";
        public const string v_defect = "sfx/v_defect";

        public const string fx_round = "sfx/fx_round";
		public const string fx_clapping_cheer1 = "sfx/clapping_cheer1";
		public const string fx_clapping_cheer2 = "sfx/clapping_cheer2";
		public const string fx_clapping = "sfx/fx_clapping";
        public const string fx_win = "sfx/fx_win";

        public const string fx_lose = "sfx/fx_lose";

        public const string fx_bell_start = "sfx/fx_bell_start";

        public const string fx_bell_end = "sfx/fx_bell_end";

        public const string fx_knock_down = "sfx/fx_knock_down";

        public const string fx_change_clothes = "sfx/fx_change_clothes";
        public const string fx_lose_cheer = "sfx/fx_lose_cheer";

        /// <summary>
        /// Builds a numbered clip path from the id, so Number(3) gives sfx/fx_number_3. The id is
        /// not range-checked, so any int produces a path, and Number(-1) gives sfx/fx_number_-1.
        /// </summary>
        public static string Number(int id)
        {
            return string.Format("sfx/fx_number_{0}", id); 
        }
    }

    /// <summary>
    /// Skill identifiers. Numbered variants such as ragepunch_1 to ragepunch_6 are separate
    /// constants and are not built from an index.
    /// </summary>
    public class Skill
    {
        public const string clinch_1 = "clinch_1";
        public const string clinch_2 = "clinch_2";

        public const string ragepunch_1 = "ragepunch_1";
        public const string ragepunch_2 = "ragepunch_2";
        public const string ragepunch_3 = "ragepunch_3";
        public const string ragepunch_4 = "ragepunch_4";
        public const string ragepunch_5 = "ragepunch_5";
        public const string ragepunch_6 = "ragepunch_6";

        public const string holding_1 = "holding_1";

        public const string jab = "jab";
        public const string hook = "hook";
        public const string uppercut = "uppercut";
        public const string upperkick = "upperkick";
    }

    /// <summary>
    /// Country codes, plus a Default entry that is not a country.
    /// </summary>
    public class Nation
    {
        public const string CN = "CN";
        public const string US = "US";
        public const string UK = "UK";
        public const string Default = "Default";
    }

    /// <summary>
    /// Unity layer names. They resolve only if spelled exactly as the layers defined in the project
    /// settings, including case.
    /// </summary>
    public class LayerName
    {
        public const string enemy = "Enemy";
        public const string player = "Player";
        public const string showGirl = "ShowGirl";
        public const string effect = "Effect";
        public const string UI = "UI";
        public const string floor = "Floor";
        public const string scene = "Scene";
        public const string HideUI = "HideUI";
        public const string UIEffect = "UIEffect";
    }

    /// <summary>
    /// Unity tag names. The same exact-spelling rule applies as for the layer names.
    /// </summary>
    public class Tags
    {
        public const string MainCameraContainer = "MainCameraContainer";
        public const string ColliderPlayer = "ColliderPlayer";
        public const string ColliderEnemy = "ColliderEnemy";
    }

    /// <summary>
    /// Integer skill categories. NormalAttack is -1, so the values do not start at zero and cannot
    /// serve directly as array indexes.
    /// </summary>
    public class SkillType
    {
        public const int NormalAttack = -1;
        public const int NormalAttackLeftRight = 0;
        public const int NormalSkill = 1;

        public const int Clinch = 2;
        public const int DefenderClinchAttack = 3;
        public const int AggresorClinchAttack = 4;
        public const int SubmissionHold = 5;
    }

    /// <summary>
    /// Appearance slot names. They are declared with System.String, the same type as string, which
    /// is why the using System directive is needed.
    /// </summary>
    public class ProfileType
    {
        public const String Trunks = "Trunks";
        public const String Glove = "Glove";
        public const String Hair = "Hair";
        public const String Huzi_up = "Huzi_up";
        public const String Huzi_down = "Huzi_down";
        public const String Tattoo_front = "Tattoo_front";
        public const String Tattoo_back = "Tattoo_back";
        public const String Tattoo_arm = "Tattoo_arm";
    }

    #region Play Data Type
    /// <summary>
    /// Silver is explicitly 0, and Gold follows as 1.
    /// </summary>
    public enum CurrencyType
    {
        Silver = 0,
        Gold,
    }
    #endregion
}
