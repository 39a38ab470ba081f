/*
 * Loads each configuration sheet into a public field of a global singleton so other code can read
 * the sheets through the instance. Awake calls Init. A static flag makes any later call return at
 * once, so the sheets are built only on the first call. Because the flag is static, it is shared
 * by all instances rather than kept per object.
 */
using UnityEngine;
using jalriNor.Unity;
using Config.Sheet;
using Config.JsonConfig;
using Config.AnimConfig;
using Database;
using yX;


public class SdConfig : GlobalSingletonScript<SdConfig>
{
    /// <summary>
    /// Set before any sheet loads. If a sheet constructor throws partway through, later Init calls
    /// still return early, and the fields not yet assigned stay null.
    /// </summary>
    private static bool isInit = false;

    public ShDailyBonus shDailyBonus;

    public ShGlobal shGlobal;

    public ShLoadingTips shLoadingTips;

    public ShLTOffer shLtOffer;

    public ShTutorial shTutorial;

    /// <summary>
    /// Fully qualified as Config.sheet.ShPlayer, with a lowercase namespace that is distinct from
    /// the imported Config.Sheet.
    /// </summary>
    public Config.sheet.ShPlayer shPlayer;

    public ShSkill shSkill;

    public ShMove shMove;

    public ShAttack shAttack;

    public ShTattoo shTattoo;

    public ShInterval shInterval;

    public ShLevel shLevel;
    public ShChapter shChapter;

    public ShUpgrade shUpgrade;

    public ShAttribute shAttribute;


    public ShProfile shProfile;

    public ShAchievement shAchievement;
    public ShNations shNations;

    public ShStore store;

    public ShGym gym;

    public ShHairColor hairColor;

    public ShSkinColor skinColor;

    public ShQuickPlayReward quickPlayReward;

    public ShRandomName randomName;
    
    public void Init()
    {
        if (isInit)
        {
            return;
        }

        yX.Devs.Logger.D("SDConfig.init");

        isInit = true;

        // Each sheet is built from a resource path. Most come from Excel/, while move, attack,
        // tattoo, hair colour and skin colour data come from Animation/ and Decor/ paths.
        shGlobal = new ShGlobal("Excel/#Global");
        shLoadingTips = new ShLoadingTips("Excel/#LoadingTips");
        shLtOffer = new ShLTOffer("Excel/#LTOffer");
        shTutorial = new ShTutorial("Excel/#Tutorial");
        shPlayer = new Config.sheet.ShPlayer("Excel/#Player");
        shSkill = new ShSkill("Excel/#Skill");

        shMove = new ShMove("Animation/move");
        shAttack = new ShAttack("Animation/attack");
        shTattoo = new ShTattoo("Decor/tattoo_data");

        shInterval = new ShInterval("Excel/#Interval");

        shLevel = new ShLevel("Excel/#Level");
        shChapter = new ShChapter ("Excel/#Chapter");
        shUpgrade = new ShUpgrade ("Excel/#Upgrade");
        shAttribute = new ShAttribute ("Excel/#Attributes");

        shProfile = new ShProfile ("Excel/#Profile");

        shAchievement = new ShAchievement ("Excel/#Achievement");
        shNations = new ShNations ("Excel/#Nation");

        store = new ShStore ("Excel/#Store");
        shDailyBonus = new ShDailyBonus ("Excel/#DailyBonus");
        gym = new ShGym ("Excel/#Gym");

        quickPlayReward = new ShQuickPlayReward ("Excel/#Award");

        randomName = new ShRandomName ("Excel/#RandonName");

        hairColor = new ShHairColor ("Decor/hair_color");

        skinColor = new ShSkinColor ("Decor/skin_color");
    }

    /// <summary>
    /// Loads the configuration when Unity wakes the component, before this object's Start would
    /// run.
    /// </summary>
    protected void Awake()
    {
        Init();
    }
}
