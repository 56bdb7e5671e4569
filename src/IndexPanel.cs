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
        menuBtn.SetActive(false);
        foreach (Menu menu in Enum.GetValues(typeof(Menu)))
        {
            GameObject btn = NGUITools.AddChild(menuGrid.gameObject, menuBtn);
            btn.name = menu.ToString();
            btn.SetActive(true);
            RegistUIButton(btn, go => showPanelByMenu(go.name));
        }
        menuGrid.Reposition();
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
        UIEventListener.Get(go).onClick = btn =>
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            callback(btn);
        };
    }
}
