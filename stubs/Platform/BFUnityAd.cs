// Stand-in for the maker's ad wrapper (BFUnityAd): ads are recorded, never shown; a new user starts with none watched.
using UnityEngine;

public static class BFUnityAd
{
    public static void NewUser() { Debug.Log("Ads new user"); }
}
