/*
 * Keeps the in-game consumable counts (med kits and grenades) and three purchase flags (double
 * energy, double train, unlock all weapons) in PlayerPrefs. Every read and write goes straight to
 * stored preferences, with no in-memory copy. Listeners subscribe through onChange and
 * playingOnChange. The flag setters and the Change methods raise onChange, but only the Change
 * methods raise playingOnChange. NewUser seeds three of each consumable and clears the flags
 * without raising either callback.
 */
using UnityEngine;

public class BFProps
{
    static readonly string KEY_GRENADE = "KEY_GRENADE";
    static readonly string KEY_MED_KIT = "KEY_MED_KIT";
    static readonly string KEY_DOUBLE_ERNERGY = "KEY_DOUBLE_ERNERGY";
    static readonly string KEY_DOUBLE_TRAIN = "KEY_DOUBLE_TRAIN";
    static readonly string KEY_UNLOCK_ALLWEAPON = "KEY_UNLOCK_ALLWEAPON";
    
    
    /// <summary>
    /// Optional listeners. Each one is checked for null before it is invoked, so an instance with
    /// no subscribers still works.
    /// </summary>
    public EventDelegate.Callback onChange, playingOnChange;

    #region Operator 

    public int NumMedKit
    {
        get
        {

            return PlayerPrefs.GetInt(KEY_MED_KIT);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_MED_KIT, value);
        }
    }

    public int NumGrenade
    {
        get
        {

            return PlayerPrefs.GetInt(KEY_GRENADE);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_GRENADE, value);
        }
    }

    public bool IsDoubleEnergy
    {
        get
        {
            // Flags are stored as 1 or 0 ints. A missing key reads as 0, so a flag that was never
            // set is false.
            return PlayerPrefs.GetInt(KEY_DOUBLE_ERNERGY) > 0;
        }
        set
        {
            PlayerPrefs.SetInt(KEY_DOUBLE_ERNERGY, value ? 1 : 0);
            if (onChange != null) onChange();
            // Only this flag setter also refreshes the top bar page directly, so PageManager must
            // be able to supply that page when the setter runs.
            brinenor.ui.PageManager.Instance.GetPage<brinenor.ui.PageTopBar>().Refresh();
        }
    }

    public bool IsDoubleTrain
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_DOUBLE_TRAIN) > 0;
        }
        set
        {
            PlayerPrefs.SetInt(KEY_DOUBLE_TRAIN, value ? 1 : 0);
            if (onChange != null) onChange();
        }
    }

    public bool IsUnlockAllGun
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_UNLOCK_ALLWEAPON) > 0;
        }
        set
        {
            PlayerPrefs.SetInt(KEY_UNLOCK_ALLWEAPON, value ? 1 : 0);
            if (onChange != null) onChange();
        }
    }

    public void NewUser()
    {

        NumGrenade = 3;
        NumMedKit = 3;
        PlayerPrefs.SetInt(KEY_DOUBLE_ERNERGY, 0);
        PlayerPrefs.SetInt(KEY_DOUBLE_TRAIN, 0);
        PlayerPrefs.SetInt(KEY_UNLOCK_ALLWEAPON, 0);
    }

    public void ChangeMedKit(int num)
    {
        // A change that would take the count below zero is ignored: 2 kits with num -3 leaves 2.
        // Both callbacks still fire whether or not the count changed.
        if (NumMedKit + num >= 0)
            NumMedKit += num;
        if (onChange != null) onChange();
        if (playingOnChange != null) playingOnChange();
    }

    public void ChangeGrenade(int num)
    {
        if (NumGrenade + num >= 0)
            NumGrenade += num;
        if (onChange != null) onChange();
        if (playingOnChange != null) playingOnChange();
    }
    #endregion


    public int NumInGameProp(string type)
    {
        // Any type other than this exact string falls through to the med kit count.
        if (type == "Booster_Grenade")
            return NumGrenade;
        return NumMedKit;
    }
}
