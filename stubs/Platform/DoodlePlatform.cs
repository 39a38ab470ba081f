// Stand-in for the maker's platform SDK (DoodlePlatform): ads are recorded and never shown; the store answers
// every purchase unpaid until a test's own call pays it; the network is the start's `network` setting; server time
// is this machine's clock; toasts, more games, rate and notifications are printed as one line each; the notification
// switch is kept on the device, in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class DoodlePlatform
{
    public const int LAND_BOTTOM = 8;

    /// The device's network; the start sets it with `network on|off`.
    public static bool networkOn = true;

    /// Every ad the game asked for, in order ("ShowAds", "Featureview 8", ...); none is ever shown.
    public static readonly List<string> ads = new List<string>();
    /// Products asked of the store and not paid yet.
    public static readonly List<int> unpaid = new List<int>();
    public static bool adFree;
    public static bool notifySwitch { get { return !File.Exists(NotifyFile) || File.ReadAllText(NotifyFile) != "off"; } }
    static string NotifyFile { get { return Path.Combine(Application.persistentDataPath, "notify.txt"); } }
    static string flushed;

    // The remote switches as the maker's server hands them out.
    public static bool debugFPS() { return false; }
    public static bool debugPlayerState() { return false; }
    public static bool debugWinLose() { return false; }
    public static bool isOpenTutorial() { return true; }
    public static bool isNewUserEveryStartup() { return false; }

    public static bool IsNetworkOk() { return networkOn; }
    public static void ShowToastNetworkOffline() { Say("toast: network offline"); }

    /// Seconds since 1970 (UTC) by this machine's clock.
    public static long GetSynServerTimeUtcSec() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    public static void PullServerTime() { }

    public static void ShowAds() { Ad("ShowAds"); }
    public static void HideAds() { Ad("HideAds"); }
    public static void HideAllAds() { Ad("HideAllAds"); }
    public static void ShowFeatureviewRect(int place) { Ad("Featureview " + place); }
    public static bool IsFullScreenShowing() { return false; }
    public static bool IsFullScreenSmallIsShowing() { return false; }
    public static void SetAdFree(bool value) { adFree = value; }

    public static void MoreGames() { Say("more games"); }
    public static void Rate(string package) { Say("rate " + package); }

    public static void SetNotifiSwitch(bool on)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(NotifyFile, on ? "on" : "off");
    }
    public static void ClaimDailyBonus() { Say("notification: daily bonus claimed"); }
    /// Hands the scheduled notifications to the device: said once a change.
    public static void FlushNotify()
    {
        string now = notifySwitch ? "notifications: on" : "notifications: off";
        if (now != flushed) Say(now);
        flushed = now;
    }

    public static bool IsPurchaseOn() { return true; }

    /// Asks the store for a product: the store answers unpaid and nothing is granted.
    public static void Purchase(int id)
    {
        unpaid.Add(id);
        Say("purchase " + id + ": not paid");
    }

    /// A test's own call: the store pays a product that was asked for, and the game hears of it.
    public static bool Pay(int id)
    {
        if (!unpaid.Remove(id)) return false;
        UnityHandler.Instance.PurchaseSuccess(id.ToString());
        return true;
    }

    /// Back to a fresh install, for the next run.
    public static void Reset()
    {
        networkOn = true;
        ads.Clear();
        unpaid.Clear();
        adFree = false;
        flushed = null;
    }

    static void Ad(string what) { ads.Add(what); }
    static void Say(string line) { Console.WriteLine(line); }
}
