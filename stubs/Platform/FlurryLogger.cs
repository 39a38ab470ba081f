// Stand-in for the maker's analytics (FlurryLogger, sending to Flurry): each event the game sends is printed as one line.
using System;

public class FlurryLogger
{
    static FlurryLogger instance;
    public static FlurryLogger Instance { get { return instance ?? (instance = new FlurryLogger()); } }

    public void LoadPlayScene() { Log("LoadPlayScene"); }
    public void LoadPlaySceneSuccess() { Log("LoadPlaySceneSuccess"); }
    public void QuickPlayEnter(string enemy) { Log("QuickPlayEnter", enemy); }
    public void CareerLevelPlayEnter(string enemy) { Log("CareerLevelPlayEnter", enemy); }
    public void CareerEnter(string chapter) { Log("CareerEnter", chapter); }
    public void TutorialEnter(int step) { Log("TutorialEnter", step); }
    public void Tutorial_Complete(string step) { Log("Tutorial_Complete", step); }
    public void Claim_Daily_Bouns(int day) { Log("Claim_Daily_Bouns", day); }
    public void Claimed_Achievent() { Log("Claimed_Achievent"); }
    public void Train_Num() { Log("Train_Num"); }
    public void Upgrade_Attributes() { Log("Upgrade_Attributes"); }
    public void Upgrade_Skill() { Log("Upgrade_Skill"); }
    public void Buy_Profile() { Log("Buy_Profile"); }
    public void Silver_Consume(string what, string amount) { Log("Silver_Consume", what, amount); }
    public void Gold_Consumed(string what, string amount) { Log("Gold_Consumed", what, amount); }
    public void Setting_Open(string from) { Log("Setting_Open", from); }
    public void Setting_Action(string action, string from) { Log("Setting_Action", action, from); }
    public void LimitedOffer_Open() { Log("LimitedOffer_Open"); }
    public void LimitedOffer_Purchased() { Log("LimitedOffer_Purchased"); }
    public void Charge(string type, string dollar) { Log("Charge", type, dollar); }
    public void First_Charge(string type, string dollar) { Log("First_Charge", type, dollar); }

    static void Log(string evt, params object[] args)
    {
        Console.WriteLine("analytics: " + evt + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
    }
}
