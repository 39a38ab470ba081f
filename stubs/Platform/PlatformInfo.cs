// Stand-in for the maker's SDK platform flags (PlatformInfo): what this device is.
using UnityEngine;

public static class PlatformInfo
{
    public static bool IS_USE_ANDROID { get { return Application.platform == RuntimePlatform.Android; } }
}
