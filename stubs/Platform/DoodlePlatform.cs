// Stand-in for the maker's platform SDK entry (DoodlePlatform): only what the page system calls.
// Ads are recorded, never shown.
using System.Collections.Generic;

public class DoodlePlatform
{
    /// What was asked of the ads, in order.
    public static readonly List<string> adCalls = new List<string>();

    public static void HideAllAds()
    {
        adCalls.Add("HideAllAds");
    }
}
