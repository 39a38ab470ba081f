// Stand-in for the maker's platform SDK (DoodlePlatform): server time is this machine's clock; switches and
// notifications are printed as one line each.
using System;
using UnityEngine;

public static class DoodlePlatform
{
    /// The server's time in seconds since 1970 (UTC); here the machine's clock.
    public static long GetSynServerTimeUtcSec()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// The maker's switch that makes every start a new user: off.
    public static bool isNewUserEveryStartup() { return false; }

    /// The maker's switch for the first-run tutorial: on.
    public static bool isOpenTutorial() { return true; }

    public static void SetAdFree(bool adFree) { Debug.Log("Platform ad-free " + adFree); }
    public static void SetNotifiSwitch(bool on) { Debug.Log("Platform notifications " + (on ? "on" : "off")); }
    public static void ClaimDailyBonus() { Debug.Log("Platform daily bonus claimed"); }
}
