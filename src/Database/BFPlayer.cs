/*
 * Stores the player's base attributes, appearance and win/loss record in PlayerPrefs through
 * static properties. It derives equipped attribute totals by adding the bonuses of every worn
 * decoration, taken from the profile sheet. Base strength, speed, stamina and health are capped at
 * MaxOriginAttr on write, and each write reports the stored value to the achievement tracker.
 * Eight decoration slots hold profile ids: EquipDecor routes a profile bean to its slot, and
 * GetEquipAttr sums over the same eight slots. ToPlayerBean and IsSkillUnLock use the equipped
 * totals rather than the base values.
 */
using UnityEngine;

namespace Database
{
    public class BFPlayer
    {
        #region Static

        /// <summary>
        /// Constant id copied into every PlayerBean built by ToPlayerBean.
        /// </summary>
        public const string PlayerUID = "playerUID_playerUID";
        private const string KEY_TOT_WIN = "KEY_TOT_WIN";
        private const string KEY_TOT_LOSE = "KEY_TOT_LOSE";
        /// <summary>
        /// Upper bound applied by the four attribute setters. There is no lower bound, so negative
        /// values are stored as given.
        /// </summary>
        public const int MaxOriginAttr = 500;

        public static int SkinColor
        {
            get
            {
                // Colors are stored as indices that default to 0, and ToPlayerBean copies them
                // into the exported bean.
                return PlayerPrefs.GetInt("KEY_SKIN_COLOR", 0);
            }
            set
            {
                PlayerPrefs.SetInt("KEY_SKIN_COLOR", value);
            }
        }

        public static int HairColor
        {
            get
            {
                return PlayerPrefs.GetInt("KEY_HAIR_COLOR", 0);
            }
            set
            {
                PlayerPrefs.SetInt("KEY_HAIR_COLOR", value);
            }
        }

        public static int TotWin
        {
            get
            {
                return PlayerPrefs.GetInt(KEY_TOT_WIN, 0);
            }
            set
            {
                PlayerPrefs.SetInt(KEY_TOT_WIN, value);
            }
        }

        public static int TotLose
        {
            get
            {
                return PlayerPrefs.GetInt(KEY_TOT_LOSE, 0);
            }
            set
            {
                PlayerPrefs.SetInt(KEY_TOT_LOSE, value);
            }
        }

        #endregion


        #region Player, original attribute
        static string Key_PlayerName = "PLAYER_NAME";
        static string Key_PlayerNation = "PLAYER_NATION";
        static string Key_PlayerPower = "PLAYER_POWER";                 //key strength
        static string Key_PlayerDodge = "Player_DODGE";
        static string Key_PlayerSpeed = "PlayerSpeed";                  //key speed
        static string Key_PlayerStamina = "Player_Stamina";             //key stamina
        static string Key_PlayerHealth = "Player_Health";               //key health
        static string Key_PlayerSkill1 = "Player_Skill1";               //key skill
        #endregion

        #region Equip Decoration
        static string Key_PlayerGlove = "PlayerGlove";					//key glove
        static string Key_PlayerTrunck = "PlayerTrunck";				//key trunck
        static string Key_PlayerHair = "PlayerHair";                    //key hair
        static string Key_PlayerHuziDown = "PlayerHuziDown";			//key huziDown
        static string Key_PlayerHuziUp = "PlayerHuziUp";				//key huziUp
        static string Key_PlayerTattooBack = "PlayerTattooBack";		//key tattooBack
        static string Key_PlayerTattooFront = "PlayerTattooFront";		//key tattooFront
        static string Key_PlayerTattooArm = "PlayerTattooArm";          //key tattooArm

        public static string playerName
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerName, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerName, value);
            }
        }

        public static string country
        {
            get
            {
                // Reads US when never set, although NewUser writes Default.
                return PlayerPrefs.GetString(Key_PlayerNation, "US");
            }
            set
            {
				PlayerPrefs.SetString(Key_PlayerNation, value);
            }
        }

        public static int strength
        {
            get
            {
                return PlayerPrefs.GetInt(Key_PlayerPower, 0);
            }
            set
            {
                // Values at or above 500 are stored as 500, so 620 becomes 500. The achievement
                // receives the clamped value, not the requested one.
                int adj = value;
                if (adj >= MaxOriginAttr) {
                    adj = MaxOriginAttr;
                }
                PlayerPrefs.SetInt(Key_PlayerPower, adj);
                BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Strength, adj);
            }
        }

        public static int speed
        {
            get
            {
                return PlayerPrefs.GetInt(Key_PlayerSpeed, 0);
            }
            set
            {
                int adj = value;
                if (adj >= MaxOriginAttr) {
                    adj = MaxOriginAttr;
                }
                PlayerPrefs.SetInt(Key_PlayerSpeed, adj);
                BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Speed, adj);
            }
        }

        public static int stamina
        {
            get
            {
                return PlayerPrefs.GetInt(Key_PlayerStamina, 0);
            }
            set
            {
                int adj = value;
                if (adj >= MaxOriginAttr) {
                    adj = MaxOriginAttr;
                }
                PlayerPrefs.SetInt(Key_PlayerStamina, adj);
                BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Stamina, adj);
            }
        }

        public static int health
        {
            get
            {
                // Only health defaults to 100 when unset. The other three base attributes default
                // to 0.
                return PlayerPrefs.GetInt(Key_PlayerHealth, 100);
            }
            set
            {
                int adj = value;
                if (adj >= MaxOriginAttr) {
                    adj = MaxOriginAttr;
                }
                PlayerPrefs.SetInt(Key_PlayerHealth, adj);
                BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Health, adj);
            }
        }

        public static string skill_1
        {
            get
            {
                // Holds a comma-separated list of skill ids. NewUser seeds it with eight entries.
                return PlayerPrefs.GetString(Key_PlayerSkill1, string.Empty);
            }
            set
            {
				PlayerPrefs.SetString(Key_PlayerSkill1, value);
            }
        }

        public static string hair
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerHair, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerHair, value);
            }
        }

        public static string glove
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerGlove, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerGlove, value);
            }
        }

        public static string trunck
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerTrunck, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerTrunck, value);
            }
        }

        public static string huzi_up
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerHuziUp, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerHuziUp, value);
            }
        }

        public static string huzi_down
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerHuziDown, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerHuziDown, value);
            }
        }

        public static string tattoo_front
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerTattooFront, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerTattooFront, value);
            }
        }

        public static string tattoo_back
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerTattooBack, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerTattooBack, value);
            }
        }

        public static string tattoo_arm
        {
            get
            {
                return PlayerPrefs.GetString(Key_PlayerTattooArm, string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(Key_PlayerTattooArm, value);
            }
        }

        public static void NewUser()
        {
            // Overwrites all profile data with starting values. BFProfile.NewUser and
            // BFOneShot.NewUser read the decorations and totals written here, so this must run
            // before them.
            playerName = SdConfig.Instance.randomName.GetName();
            country = "Default";
            TotWin = TotLose = 0;
            strength = 100;
            speed = 100;
            stamina = 100;
            health = 100;
            BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Strength, 100);
            BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Speed, 100);
            BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Stamina, 100);
            BFAchievement.UpdateGreaterParmWithType((int)SheetEnum.Achievement_Type.Health, 100);
            skill_1 = string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", "clinch_1", "clinch_2", "ragepunch_1", "ragepunch_2", "ragepunch_3", "ragepunch_4", "ragepunch_5", "ragepunch_6");
            glove = "Glove_01";
            hair = "Hair_01";
            trunck = "Trunks_01";
            huzi_down = "Huzi_down_01";
            huzi_up = "Huzi_up_01";
            tattoo_back = "Tattoo_back_00";
            tattoo_front = "Tattoo_front_00";
            tattoo_arm = "Tattoo_arm_00";

            SkinColor = 0;
            HairColor = 0;
        }

        /// <summary>
        /// Selects one attribute bonus from a profile bean, for use by GetEquipAttr.
        /// </summary>
        public delegate int GetProfileAttr(ProfileBean bean);
        public static void EquipDecor(ProfileBean bean)
        {
            // The part string picks the slot, and a part not listed here changes nothing. No
            // ownership check is made before equipping.
            switch (bean.part)
            {
                case "Glove": glove = bean.id; break;
                case "Hair": hair = bean.id; break;
                case "Huzi_down": huzi_down = bean.id; break;
                case "Huzi_up": huzi_up = bean.id; break;
                case "Tattoo_arm": tattoo_arm = bean.id; break;
                case "Tattoo_back": tattoo_back = bean.id; break;
                case "Tattoo_front": tattoo_front = bean.id; break;
                case "Trunks": trunck = bean.id; break;
            }
        }

        public static PlayerBean ToPlayerBean()
        {
            // The attribute fields carry equipped totals (base plus decoration bonuses).
            // tattoo_arm goes into the tattoo_shoubi field, and skill_level is always 1.
            return new PlayerBean()
            {
                name = playerName,
                nation = country,
                strength = EquipStrength(),
                speed = EquipSpeed(),
                stamina = EquipStamina(),
                health = EquipHealth(),
                skill = skill_1,
                trunks = trunck,
                glove = glove,
                hair = hair,
                huzi_down = huzi_down,
                huzi_up = huzi_up,
                tattoo_back = tattoo_back,
                tattoo_front = tattoo_front,
                tattoo_shoubi = tattoo_arm,

                hair_color = HairColor,
                skin_color = SkinColor,

                uid = PlayerUID,
                skill_level = 1,
            };
        }

        public static bool IsSkillUnLock(SkillBean bean)
        {
            // bean.unlock is parsed as comma-separated integers indexed by ProfileItemType, so it
            // needs an entry at each of the four indices read below. The skill is unlocked when
            // every equipped total is at least its requirement. For example, a strength
            // requirement of 120 against an equipped strength of 115 keeps the skill locked.
            int[] unlock = player.Util.StringHelper.Split2IntegerArray(bean.unlock, ',');
            return
                !(unlock[(int)ProfileItemType.strength] > EquipStrength())
                && !(unlock[(int)ProfileItemType.speed] > EquipSpeed())
                && !(unlock[(int)ProfileItemType.stamina] > EquipStamina())
                && !(unlock[(int)ProfileItemType.health] > EquipHealth())
                ;
        }

        #endregion

        #region Equipment Attribute
        public static int EquipSpeed()
        {
            // Equipped speed is the base speed plus the speed bonus of each worn decoration.
            return GetEquipAttr(speed, profile => profile.speed);
        }

        public static int EquipHealth()
        {
            return GetEquipAttr(health, profile => profile.health);
        }

        public static int EquipStrength()
        {
            return GetEquipAttr(strength, profile => profile.power);
        }

        public static int EquipStamina()
        {
            return GetEquipAttr(stamina, profile => profile.stamina);
        }

        public static int GetEquipAttr(int initAttr, GetProfileAttr getProfileAttr)
        {
            // Uses the same eight slots as EquipDecor and BFProfile.IsEquipped. An id with no bean
            // in the profile sheet adds nothing, and the total is not capped by MaxOriginAttr.
            // Example: base strength 100 with a glove of power 5 and trunks of power 3 gives 108.
            string[] equipments = {trunck, glove, hair, huzi_down, huzi_up, tattoo_arm, tattoo_back, tattoo_front};
            int attr = initAttr;
            for (int i = 0, len = equipments.Length; i < len; i++)
            {
                var profile = SdConfig.Instance.shProfile.GetBean(equipments[i]);
                if (profile != null)
                    attr += getProfileAttr(profile);
            }

            return attr;
        }

        #endregion


        
    }
}
