/*
 * Builds one menu button per Menu value in Awake, naming each after its value so a click can map
 * the name back through showPanelByMenu to a call on main. The name, level and gold labels are
 * bound to Data.role while the screen is enabled and unbound when it is disabled. The
 * ActCatchup_info callback stays registered from Awake to OnDestroy, so the catch-up button can be
 * switched on while the screen is hidden. RegistUIButton is a shared helper that plays the click
 * sound before running a callback.
 */
using System;
using UnityEngine;

/// <summary>
/// The main screen: the role's name, level and money, the menu of screens, and the activity
/// buttons that the activity screens hide when they end.
/// </summary>
public class IndexPanel : BaseMonoBehaviour
{
    /// <summary>
    /// The screens that the main screen's menu opens.
    /// </summary>
    public enum Menu
    {
        /// <summary>
        /// Buttons follow this declaration order, because Enum.GetValues returns the values in
        /// ascending order. The names must match the strings passed to showPanelByMenu, because
        /// renaming one makes Enum.Parse fail for the old name.
        /// </summary>
        SettingPanel,
        KnightDuelPanel,
        CallPanel,
        HeroGemPanel,
        HeroStonePanel,
        CollectPanel,
        QuickPanel,
        Arena2Panel,
        ArenaPanel,
        TavernPanel,
        DailyPanel,
        SignInPanel,
        ChatPanel,
        CityPanel,
        LandWarPanel,
        LandWarChoicePanel,
        WorldPanel,
        ChestPanel,
        MonsterAttackPanel,
        MazeMonsterPanel,
        FightPanel,
        RechargePanel,
        ActForeverPanel,
        ActPayMore,
        ActPayOnce,
        ActMall,
        ActHeroBank,
        ActGoldheroPanel,
        ActSpecialPanel,
        ColorDiamonWelfarePanel,
        FirstWelfarePanel,
        LimitWelfarePanel,
        QuickRisePanel,
        LeagueSelectPanel,
        LeaguePanel,
        LeagueMemberPanel,
        LeagueMessagePanel,
        LuckCardPanel,
        MagicGirlPanel,
        MealPanel,
        WonderfulRankPanel,
        CardCollectPanel,
        MysteryPanel,
        LeagueWarPanel,
        HerosPanel,
        HeroShowListPanel,
        HeroSkillSuccessPanel,
        HeroExpWelfarePanel,
        HeroAwakeList
    }

    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel goldTxt;
    public UIGrid menuGrid;
    public GameObject menuBtn;
    public UIGrid giftGrid;
    public GameObject giftBtn1;
    public GameObject giftBtn6;
    public GameObject giftBtn7;
    public GameObject giftBtn10;
    public GameObject giftBtn11;
    public GameObject giftBtn12;
    public GameObject giftBtn13;
    public GameObject giftBtn14;
    public TipSign redPacketTipSign;

    void Awake()
    {
        // The template is hidden; only its clones are switched on.
        menuBtn.SetActive(false);
        foreach (Menu menu in Enum.GetValues(typeof(Menu)))
        {
            GameObject btn = NGUITools.AddChild(menuGrid.gameObject, menuBtn);
            btn.name = menu.ToString();
            btn.SetActive(true);
            // The click reads go.name, so each button must keep its Menu name.
            RegistUIButton(btn, go => showPanelByMenu(go.name));
        }
        menuGrid.Reposition();
        Socket.addCallBack(CMD.ActCatchup_info, onActCatchupInfo);
    }

    void OnDestroy()
    {
        Socket.removeCallBack(CMD.ActCatchup_info, onActCatchupInfo);
    }

    void OnEnable()
    {
        Data.role.bind("role_name", showName, true);
        Data.role.bind("level", showLevel, true);
        Data.role.bind("gold", showGold, true);
    }

    void OnDisable()
    {
        Data.role.unbind("role_name", showName);
        Data.role.unbind("level", showLevel);
        Data.role.unbind("gold", showGold);
    }

    void showName(object value)
    {
        // The value passed in is ignored; each label reads Data.role directly.
        nameTxt.text = Data.role.role_name;
    }

    void showLevel(object value)
    {
        levelTxt.text = "Lv." + Data.role.level;
    }

    void showGold(object value)
    {
        goldTxt.text = StringUtil.formatCount(Data.role.gold);
    }

    /// <summary>
    /// Opens the screen that a Menu name (as the act_active_day table also gives it) names.
    /// </summary>
    public void showPanelByMenu(string name)
    {
        // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a Menu
        // value.
        switch ((Menu)Enum.Parse(typeof(Menu), name))
        {
            case Menu.SettingPanel:
                main.showSettingPanel();
                break;
            case Menu.KnightDuelPanel:
                main.showKnightDuelPanel();
                break;
            case Menu.HeroGemPanel:
                main.showHeroGemPanel();
                break;
            case Menu.HeroStonePanel:
                main.showHeroStonePanel();
                break;
            case Menu.CollectPanel:
                main.showCollectPanel();
                break;
            case Menu.QuickPanel:
                // QuickPanel and LandWarChoicePanel are opened through panel objects held by main,
                // not through main's show methods.
                main.quickPanel.show();
                break;
            case Menu.Arena2Panel:
                main.showArena2Panel();
                break;
            case Menu.ArenaPanel:
                main.showArenaPanel();
                break;
            case Menu.TavernPanel:
                main.showTavernPanel();
                break;
            case Menu.DailyPanel:
                main.showDailyPanel();
                break;
            case Menu.SignInPanel:
                main.showSignIn();
                break;
            case Menu.ChatPanel:
                main.showChatPanel();
                break;
            case Menu.CityPanel:
                main.showCityPanel();
                break;
            case Menu.LandWarPanel:
                main.enterLand(1);
                break;
            case Menu.LandWarChoicePanel:
                main.landWarChoicePanel.show(1, 0);
                break;
            case Menu.WorldPanel:
                main.showWorldPanel();
                break;
            case Menu.ChestPanel:
                // The chest and monster screens get the lowest-id main_event of their kind, which
                // is null if there is none.
                main.showChestPanel(firstMainEvent(true));
                break;
            case Menu.MonsterAttackPanel:
                main.showMonsterPanel(firstMainEvent(false));
                break;
            case Menu.MazeMonsterPanel:
                // The maze screen always gets the first fb_event row, converted from its JSON.
                main.mazeMonsterPanel.show(CacheData.json2info<fb_event>(Cache.fb_event[0]), 1, 1);
                break;
            case Menu.FightPanel:
                main.showFightPanel();
                break;
            case Menu.CallPanel:
                main.showCallPanel();
                break;
            case Menu.RechargePanel:
                main.showRechargePanel();
                break;
            case Menu.ActForeverPanel:
                main.showActForeverPanel();
                break;
            case Menu.ActPayMore:
                // The four Act screens share showActFourPanel and are told apart by 1 to 4, in the
                // same order as the menu.
                main.showActFourPanel(1);
                break;
            case Menu.ActPayOnce:
                main.showActFourPanel(2);
                break;
            case Menu.ActMall:
                main.showActFourPanel(3);
                break;
            case Menu.ActHeroBank:
                main.showActFourPanel(4);
                break;
            case Menu.ActGoldheroPanel:
                main.showActGoldheroPanel();
                break;
            case Menu.ActSpecialPanel:
                main.showActSpecialPanel();
                break;
            case Menu.ColorDiamonWelfarePanel:
                main.showColorDiamond();
                break;
            case Menu.FirstWelfarePanel:
                main.showFirstwelfare();
                break;
            case Menu.LimitWelfarePanel:
                main.showLimitwelfare();
                break;
            case Menu.QuickRisePanel:
                main.showQuickRisePanel();
                break;
            case Menu.LeagueSelectPanel:
                main.showLeagueSelectPanel();
                break;
            case Menu.LeaguePanel:
                main.showLeaguePanel();
                break;
            case Menu.LeagueMemberPanel:
                main.showLeagueMemberPanel();
                break;
            case Menu.LeagueMessagePanel:
                main.showLeagueMessagePanel();
                break;
            case Menu.LuckCardPanel:
                main.showLuckCardPanel();
                break;
            case Menu.MagicGirlPanel:
                main.showMagicGirlPanel();
                break;
            case Menu.MealPanel:
                main.showMealPanel();
                break;
            case Menu.WonderfulRankPanel:
                main.showWonderfulRankPanel();
                break;
            case Menu.CardCollectPanel:
                main.showCardCollectPanel();
                break;
            case Menu.MysteryPanel:
                main.showMysteryPanel();
                break;
            case Menu.LeagueWarPanel:
                main.showLeagueWar();
                break;
            case Menu.HerosPanel:
                main.showHerosPanel();
                break;
            case Menu.HeroShowListPanel:
                main.showHeroShowListPanel();
                break;
            case Menu.HeroSkillSuccessPanel:
                main.showHeroSkillSuccessPanel();
                break;
            case Menu.HeroExpWelfarePanel:
                main.showHeroExpWelfarePanel();
                break;
            case Menu.HeroAwakeList:
                main.showHeroAwakeList();
                break;
        }
    }

    public static void RegistUIButton(GameObject go, UIEventListener.VoidDelegate callback)
    {
        // Assigning onClick replaces any earlier click handler on the object rather than adding
        // another one.
        UIEventListener.Get(go).onClick = btn =>
        {
            // The sound plays before the callback, so it plays even if the callback then throws.
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            callback(btn);
        };
    }

    /// <summary>
    /// The first adventure event that is a chest (type 4), or the first that is not.
    /// </summary>
    main_event firstMainEvent(bool chest)
    {
        // first starts as null, so the first matching event is taken and lower ids then replace
        // it.
        main_event first = null;
        foreach (main_event info in Cache.MainEventList.Values)
        {
            // Type 4 counts as a chest. For example, chest events with ids 5 and 2 give id 2.
            if ((info.type == 4) == chest && (first == null || info.id < first.id))
                first = info;
        }
        return first;
    }

    // Level catch-up: the server tells of the offer (its levels), whose button then shows
    public void onActCatchupInfo(LitJson.JsonData msg)
    {
        Data.activity.initActCatchup(msg["data"]);
        // After giftBtn10 is switched on, the grid is repositioned so the visible gift buttons
        // close up.
        giftBtn10.SetActive(true);
        giftGrid.Reposition();
    }
}
