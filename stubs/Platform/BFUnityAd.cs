// Stand-in for the maker's ad SDK entry (BFUnityAd): what the game tells it is recorded with the other ads.
public static class BFUnityAd
{
    public static void NewUser() { DoodlePlatform.ads.Add("NewUser"); }
}
