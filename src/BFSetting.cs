/*
 * Persists three on/off settings in PlayerPrefs, each stored as 1 or 0 and read back as true when
 * the stored int is above zero.
 */
using UnityEngine;

public class BFSetting
{
    private const string KEY_SFX = "KEY_SFX";
    private const string KEY_NOTIFICATIONS = "KEY_NOTIFICATIONS";
    private const string KEY_MUSIC = "KEY_MUSIC";

    public static bool ToggleSfx
    {
        get
        {
            // A missing key reads as 0, so each toggle is false until it is first set, as NewUser
            // does.
            return PlayerPrefs.GetInt(KEY_SFX) > 0;
        }
        set
        {
			PlayerPrefs.SetInt(KEY_SFX, value ? 1 : 0);
        }
    }

    public static bool ToggleNotification
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_NOTIFICATIONS) > 0;
        }
        set
        {
			PlayerPrefs.SetInt(KEY_NOTIFICATIONS, value ? 1 : 0);
            // Only this setter also passes the new value to DoodlePlatform, after saving it.
            DoodlePlatform.SetNotifiSwitch(value);
        }
    }

    public static bool ToggleMusic
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_MUSIC) > 0;
        }
        set
        {
			PlayerPrefs.SetInt(KEY_MUSIC, value ? 1 : 0);
        }
    }

    /// <summary>
    /// Turns all three settings on.
    /// </summary>
    public static void NewUser()
    {
        ToggleSfx = true;
        ToggleNotification = true;
        ToggleMusic = true;
    }
}
