// Stand-in for the maker's analytics (Flurry): each event printed as one line.
using UnityEngine;

public class FlurryLogger
{
    static void Log(string name, params object[] parms)
    {
        Debug.Log("Flurry " + name + (parms.Length > 0 ? " " + string.Join(" ", parms) : ""));
    }

    public void LimitedOffer_Purchased() { Log("LimitedOffer_Purchased"); }
    public void First_Charge(string type, string dollar) { Log("First_Charge", type, dollar); }
    public void Claim_Daily_Bouns(int day) { Log("Claim_Daily_Bouns", day); }
}
