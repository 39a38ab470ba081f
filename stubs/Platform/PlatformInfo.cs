// Stand-in for the maker's PlatformInfo: the build runs as a desktop player, not on Android.
public static class PlatformInfo
{
    public static bool IS_USE_ANDROID = false;
}
