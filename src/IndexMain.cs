using System.Collections;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// The main scene's script: holds the screens and what every screen reaches as main.
/// </summary>
public class IndexMain : BaseMonoBehaviour
{
    public IndexPanel indexPanel;
    public AwardGivePanel awardGivePanel;
    public GuideManager gameGuide;
    public GameObject levelUpPanel;
    public AdventruePanel adventrue;
    public SettingPanel settingPanel;
    public GameObject tapLight;
    //当前打开的界面
    public GameObject nowPanel;
    public bool inBattle;

    void Awake()
    {
        GameSocket.main = this;
        tapLight.SetActive(false);
        levelUpPanel.SetActive(false);
        gameGuide.gameObject.SetActive(false);
        heroAwakeList.gameObject.SetActive(false);
        Socket.addCallBack("Change", Data.onChange);
        Socket.addCallBack(CMD.Chat_msg, chatPanel.onMsg);
    }

    void Start()
    {
        showIndexPanel();
        playIndexMusic();
        InvokeRepeating("tickLocalTime", 1f, 1f);
        Socket.addCallBack(CMD.Role_getinfo, onRoleInfo);
        Socket.Send(CMD.Role_getinfo);
    }

    void OnDestroy()
    {
        Socket.removeCallBack(CMD.Chat_msg, chatPanel.onMsg);
        if (GameSocket.main == this)
            GameSocket.main = null;
    }

    public void showIndexPanel()
    {
        if (nowPanel != null && nowPanel != indexPanel.gameObject)
            nowPanel.SetActive(false);
        indexPanel.gameObject.SetActive(true);
        nowPanel = indexPanel.gameObject;
    }

    public void playIndexMusic()
    {
        SoundManager.PlayConnection("Index");
    }

    private void showPanel(GameObject panel)
    {
        if (nowPanel != null && nowPanel != panel)
            nowPanel.SetActive(false);
        panel.SetActive(true);
        nowPanel = panel;
    }

    public void showSettingPanel()
    {
        showPanel(settingPanel.gameObject);
    }

    public void hideSettingPanel()
    {
        settingPanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showTapLight()
    {
        tapLight.SetActive(true);
        CancelInvoke("hideTapLight");
        Invoke("hideTapLight", 0.3f);
    }

    void hideTapLight()
    {
        tapLight.SetActive(false);
    }

    // Game clock: the role's local_time (the server's time at login) runs on by the second
    void tickLocalTime()
    {
        Data.role.local_time++;
    }

    // Union tournament
    public KnightPanel knightPanel;
    public KnightDuelPanel knightDuelPanel;

    public void showKnightPanel()
    {
        showPanel(knightPanel.gameObject);
    }

    public void hideKnightPanel()
    {
        knightPanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showKnightDuelPanel()
    {
        showPanel(knightDuelPanel.gameObject);
    }

    public void hideKnightDuelPanel()
    {
        knightDuelPanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    // heroes: special weapon, awakening stones, card collection, quick merge
    public HeroGemPanel heroGemPanel;
    public HeroStonePanel heroStonePanel;
    public CollectPanel collectPanel;
    public QuickPanel quickPanel;

    /// <summary>
    /// The player's heroes and bag come as the reply's change; its data holds the heroes'
    /// stones and the collection.
    /// </summary>
    void onRoleInfo(JsonData msg)
    {
        Data.hero.initStone(msg["data"]["stone"]);
        Data.collect.initData(msg["data"]["collect"]);
        IDictionary data = msg["data"];
        if (data.Contains("mall"))
        {
            Data.mall.initData(msg["data"]["mall"]);
            Data.activity.initVipCard(msg["data"]["vipcard"]);
        }
        if (msg["data"].ContainsKey("explore"))
        {
            Data.adventure.initData(msg["data"]["explore"]);
            Data.adventure.Init = true;
        }
        checkGemTip();
        if (msg["data"].ContainsKey("act_rank"))
            Data.activity.initActRank(msg["data"]["act_rank"]);
    }

    /// <summary>
    /// The special weapon screen opens over the main screen; it has no close of its own.
    /// </summary>
    public void showHeroGemPanel()
    {
        heroGemPanel.gameObject.SetActive(true);
    }

    public void showHeroStonePanel()
    {
        showPanel(heroStonePanel.gameObject);
    }

    public void hideHeroStonePanel()
    {
        heroStonePanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showCollectPanel()
    {
        showPanel(collectPanel.gameObject);
    }

    public void hideCollectPanel()
    {
        collectPanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    /// <summary>
    /// The mystery realm opens at the floor (0: the last one the player entered).
    /// </summary>
    public void showMysteryPanel(int id = 0)
    {
        Data.mystery.id = id;
        setUpMysteryScene();
        showPanel(mysteryPanel.gameObject);
        mysteryPanel.enter(id);
    }

    /// <summary>
    /// The fielded heroes whose special weapon has the materials of its next awakening.
    /// </summary>
    public void checkGemTip()
    {
        Data.hero.gemTipHero.Clear();
        if (Data.hero.fightList == null)
            return;
        foreach (HeroInfo info in Data.hero.fightList.Values)
        {
            hero_sp_weapon_type type;
            if (!Cache.HeroSpWeaponTypeList.TryGetValue(info.baseInfo.sp_weapon_type, out type))
                continue;
            PropertyInfo req = type.GetType().GetProperty("req_" + (info.gem_wake + 1));
            if (req == null)
                continue;
            bool enough = true;
            foreach (ItemInfo item in ResInfo.str2itemList((string)req.GetValue(type, null)))
                enough &= Data.bag.getItemCount(item.sysid) >= item.num;
            if (enough)
                Data.hero.gemTipHero.Add(info.pid);
        }
    }

    // Arena and ladder
    public Arena2Panel arena2Panel;
    public ArenaPanel arenaPanel;

    public void showArena2Panel()
    {
        showPanel(arena2Panel.gameObject);
    }

    public void hideArena2Panel()
    {
        arena2Panel.gameObject.SetActive(false);
    }

    public void showArenaPanel()
    {
        showPanel(arenaPanel.gameObject);
    }

    public void hideArenaPanel()
    {
        arenaPanel.gameObject.SetActive(false);
    }

    // forging and the tavern
    public MergyGuidePanel guidePanel;
    public NewEquipMergePanel mergePanel1;
    public TavernPanel tavernPanel;
    public CardPanel cardPanel;

    /// <summary>
    /// Opens the forge on a slot: 1 weapon, 2 armor, 3 ornament.
    /// </summary>
    public void showMergePanel1(int type)
    {
        setUpMergeScene();
        showPanel(mergePanel1.gameObject);
        UIToggle[] slots = { mergePanel1.weaponToggle, mergePanel1.armorToggle, mergePanel1.ornamentsToggle };
        slots[type - 1].value = true;
    }

    public void hideMergePanel1()
    {
        mergePanel1.gameObject.SetActive(false);
    }

    /// <summary>
    /// The equipment screen is not part of this client: its button leads back to the main screen.
    /// </summary>
    public void showEquipPanel()
    {
        showIndexPanel();
    }

    public void showMergyGuidePanel(string guide)
    {
        guidePanel.show(guide);
    }

    public void showTavernPanel()
    {
        // The scene names the hold slots KeepScroll1..5; KeepScrollItem reads its slot from the name.
        KeepScrollItem[] keeps = { tavernPanel.keep1, tavernPanel.keep2, tavernPanel.keep3, tavernPanel.keep4, tavernPanel.keep5 };
        for (int i = 0; i < keeps.Length; i++)
            keeps[i].name = "KeepScroll" + (i + 1);
        showPanel(tavernPanel.gameObject);
    }

    public void hideTavernPanel()
    {
        tavernPanel.gameObject.SetActive(false);
    }

    public void showCardPanel(hero_info info)
    {
        cardPanel.show(info);
    }

    /// <summary>
    /// What the scene holds for the forge: the slot toggles are one group, each tick (the dragon
    /// stone, the three qualities) sits in its own checkbox, which shows the tick while it is on,
    /// and the tier label shows the tier picked.
    /// </summary>
    private void setUpMergeScene()
    {
        NewEquipMergePanel panel = mergePanel1;
        EventDelegate.Add(panel.popupList.onChange, panel.popTxt.SetCurrentSelection);
        panel.weaponToggle.group = panel.armorToggle.group = panel.ornamentsToggle.group = 1;
        foreach (GameObject gou in new[] { panel.gouStone, panel.gouGreen, panel.gouBlue, panel.gouPurple })
        {
            if (gou.transform.parent != panel.transform)
                continue;
            GameObject box = NGUITools.AddChild(panel.gameObject);
            box.name = gou.name + "Box";
            gou.transform.parent = box.transform;
            box.AddComponent<UIToggle>().activeSprite = gou.GetComponent<UISprite>();
        }
    }

    // Daily activities and check-in
    public DailyPanel dailyPanel;
    public SignInPanel signInPanel;

    public void showDailyPanel()
    {
        showPanel(dailyPanel.gameObject);
    }

    public void hideDailyPanel()
    {
        dailyPanel.gameObject.SetActive(false);
    }

    public void showSignIn()
    {
        showPanel(signInPanel.gameObject);
        signInPanel.show();
        // The board's cells by day (day1..day25), so that a day can be clicked by its name.
        for (int i = 0; i < signInPanel.grid.transform.childCount; i++)
            signInPanel.grid.transform.GetChild(i).name = "day" + (i + 1);
    }

    public void hideSignIn()
    {
        signInPanel.gameObject.SetActive(false);
        signInPanel.panel.gameObject.SetActive(false);
        showIndexPanel();
    }

    // Chat, red packets and friends online
    public ChatPanel chatPanel;
    public CityPanel cityPanel;
    public PlayerInfoPanel playerInfoPanel;

    private bool chatPanelSet;

    public void showChatPanel()
    {
        if (!chatPanelSet)
        {
            // As the scene holds them: the channel tabs are one toggle group, each showing its own
            // list, world first, and the player menu waits hidden.
            chatPanelSet = true;
            GameObject[] tabs = { chatPanel.worldBtn, chatPanel.familyBtn, chatPanel.priBtn, chatPanel.knightBtn };
            ChatScrollView[] lists = { chatPanel.list1, chatPanel.list2, chatPanel.list3, chatPanel.list4 };
            for (int i = 0; i < tabs.Length; i++)
            {
                UIToggle tab = tabs[i].GetComponent<UIToggle>();
                GameObject list = lists[i].gameObject;
                tab.group = 1;
                list.SetActive(tab.value);
                EventDelegate.Add(tab.onChange, () => list.SetActive(tab.value));
            }
            tabs[0].GetComponent<UIToggle>().value = true;
            chatPanel.menu.gameObject.SetActive(false);
        }
        chatPanel.gameObject.SetActive(true);
    }

    public void showCityPanel()
    {
        cityPanel.gameObject.SetActive(true);
    }

    public void showPlayerInfoPanel(string uid)
    {
        playerInfoPanel.show(uid);
    }

    /// <summary>
    /// No activity screen is in src: back to the main screen, whose menu opens the activities.
    /// </summary>
    public void showActivityPanel(bool first)
    {
        showIndexPanel();
    }

    // Land war
    public LandWarEndPanel landWarEndPanel;
    public LandWarChoicePanel landWarChoicePanel;
    private LandWarPanel landWarPanel;

    /// <summary>
    /// Enters a land as the land list (not in src) does: the war's info, then the land, whose
    /// reply opens the battlefield.
    /// </summary>
    public void enterLand(int id)
    {
        Socket.addCallBack(CMD.UnionWar_getinfo, onLandWarInfo);
        Socket.addCallBack(CMD.UnionWar_enterland, onEnterLand);
        Socket.Send(CMD.UnionWar_getinfo);
        JsonData data = new JsonData();
        data["id"] = id;
        Socket.Send(CMD.UnionWar_enterland, data);
    }

    void onLandWarInfo(JsonData msg)
    {
        Socket.removeCallBack(CMD.UnionWar_getinfo, onLandWarInfo);
        Data.landWar = Data.landWar.json2info<LandWarData>(msg["data"]);
    }

    void onEnterLand(JsonData msg)
    {
        Socket.removeCallBack(CMD.UnionWar_enterland, onEnterLand);
        Data.landWar.initLandInfo(msg["data"]);
        showLandWarPanel();
    }

    /// <summary>
    /// Each showing is a fresh battlefield, so that its Start draws the land that was entered.
    /// </summary>
    public void showLandWarPanel()
    {
        landWarPanel = ToolKit.loadPrefab<LandWarPanel>("panles/LandWarPanel", transform, "LandWarPanel");
        // As the scene holds them: the used-card reveal's card and glow wait hidden until a card is
        // used, and the glow plays once, its end hiding the card.
        landWarPanel.bigCard.bigLight.loop = false;
        landWarPanel.bigCard.bigLight.gameObject.SetActive(false);
        landWarPanel.bigCard.gameObject.SetActive(false);
        showPanel(landWarPanel.gameObject);
    }

    public void hideLandWarPanel()
    {
        Destroy(landWarPanel.gameObject);
    }

    /// <summary>
    /// The land list and the war's first screen are not in src: leaving a land goes back to the
    /// main screen.
    /// </summary>
    public void showLandListPanel(bool refresh)
    {
        showIndexPanel();
    }

    public void showLandWarFirstPanel()
    {
        showIndexPanel();
    }

    public void showLandEndPanel()
    {
        landWarEndPanel.show(Data.landWar.reportInfo);
    }

    public void hideLandWarEndPanel()
    {
        landWarEndPanel.gameObject.SetActive(false);
    }

    // Adventure: world map, events, test battle
    public WorldPanel worldPanel;
    public ChestPanel chestPanel;
    public MonsterAttackPanel monsterAttackPanel;
    public MazeMonsterPanel mazeMonsterPanel;
    public FightPanel fightPanel;

    public void showWorldPanel()
    {
        showPanel(worldPanel.gameObject);
    }

    public void showChestPanel(main_event info)
    {
        chestPanel.show(info);
    }

    public void hideChestPanel()
    {
        chestPanel.gameObject.SetActive(false);
    }

    public void showMonsterPanel(main_event info)
    {
        monsterAttackPanel.show(info);
    }

    public void hideMonsterPanel()
    {
        monsterAttackPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The test battle opens over the main screen; it has no close of its own.
    /// </summary>
    public void showFightPanel()
    {
        fightPanel.gameObject.SetActive(true);
    }

    // Summon
    public CallPanel callPanel;
    public NewHeroPanel newHeroPanel;

    public void showCallPanel()
    {
        showPanel(callPanel.gameObject);
    }

    public void hideCallPanel()
    {
        callPanel.gameObject.SetActive(false);
    }

    public NewHeroPanel getNewHeroPanel()
    {
        return newHeroPanel;
    }

    // The summon gate's hero list is the hero catalogue.
    public void showHeroListPanel()
    {
        showHeroShowListPanel();
    }

    // Events: top-up rewards, shop, cards and welfare offers
    public RechargePanel rechargePanel;
    public ActivityPanel activityPanel;
    public ActForeverPanel actForeverPanel;
    public ActFourPanel actFourPanel;
    public ActGoldheroPanel actGoldheroPanel;
    public ActSpecialPanel actSpecialPanel;
    public ColorDiamonWelfarePanel colorDiamondPanel;
    public FirstWelfarePanel firstWelfarePanel;
    public LimitWelfarePanel limitWelfarePanel;
    public QuickRisePanel quickRisePanel;

    public void showRechargePanel()
    {
        showPanel(rechargePanel.gameObject);
    }

    public void hideRechargePanel()
    {
        rechargePanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showActForeverPanel()
    {
        showPanel(actForeverPanel.gameObject);
    }

    public void hideActForeverPanel()
    {
        actForeverPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the top-up events' screen as 1 rebate, 2 single top-up, 3 mystery merchant, 4 hero bank.
    /// </summary>
    public void showActFourPanel(int type)
    {
        // As the scene holds it: a row has four reward boxes and its merchant parts hidden, no row
        // is chosen yet; the bank part and the bank's recharge button wait hidden.
        Transform row = actFourPanel.scrollView.itemObject.transform;
        if (row.Find("Grid").childCount == 0)
        {
            for (int i = 1; i <= 4; i++)
                NGUITools.AddChild(row.Find("Grid").gameObject).name = "ItemBox" + i;
            foreach (string part in new[] { "mall", "exchangeBtn", "exNumTxt" })
                row.Find(part).gameObject.SetActive(false);
            actFourPanel.select.gameObject.SetActive(false);
        }
        actFourPanel.bank.SetActive(false);
        actFourPanel.rechargeBtn.SetActive(false);
        actFourPanel.CancelInvoke("reduceTime");
        actFourPanel._type = type;
        showPanel(actFourPanel.gameObject);
        actFourPanel.show(type);
    }

    public void hideActFourPanel()
    {
        actFourPanel.gameObject.SetActive(false);
    }

    public void showActGoldheroPanel()
    {
        showPanel(actGoldheroPanel.gameObject);
    }

    public void hideActGoldheroPanel()
    {
        actGoldheroPanel.gameObject.SetActive(false);
    }

    public void showActSpecialPanel()
    {
        showPanel(actSpecialPanel.gameObject);
    }

    public void hideActSpecialPanel()
    {
        actSpecialPanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showColorDiamond()
    {
        showPanel(colorDiamondPanel.gameObject);
    }

    public void hideColorDiamond()
    {
        colorDiamondPanel.gameObject.SetActive(false);
    }

    public void showFirstwelfare()
    {
        // The scene's countdown has six digits.
        Transform digits = firstWelfarePanel.numTime;
        for (int i = digits.childCount + 1; i <= 6; i++)
            NGUITools.AddChild(digits.gameObject).AddComponent<UISprite>().name = "num" + i;
        showPanel(firstWelfarePanel.gameObject);
    }

    public void hideFirstwelfare()
    {
        firstWelfarePanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showLimitwelfare()
    {
        // The scene's old price has three digits.
        Transform digits = limitWelfarePanel.oldPrice;
        for (int i = digits.childCount + 1; i <= 3; i++)
            NGUITools.AddChild(digits.gameObject).AddComponent<UISprite>().name = "num" + i;
        showPanel(limitWelfarePanel.gameObject);
    }

    public void hideLimitwelfare()
    {
        limitWelfarePanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showQuickRisePanel()
    {
        showPanel(quickRisePanel.gameObject);
    }

    public void hideQuickRisePanel()
    {
        quickRisePanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    // Nation
    public LeagueSelectPanel leagueSelectPanel;
    public LeaguePanel leaguePanel;
    public LeagueMemberPanel leagueMemberPanel;
    public LeagueMessagePanel leagueMessagePanel;

    private bool leaguePanelSet;

    public void showLeagueSelectPanel()
    {
        showPanel(leagueSelectPanel.gameObject);
    }

    public void showLeaguePanel()
    {
        if (!leaguePanelSet)
        {
            // As the scene holds them: the overview and its screens inside the nation screen.
            leaguePanelSet = true;
            LeagueInfoPanel info = leaguePanel.info;
            Component[] inside = { info, info.editPanel, info.honorPanel, info.welfarePanel, info.hunterPanel, info.godnessPanel };
            foreach (Component c in inside)
                c.transform.parent = leaguePanel.transform;
            // The goddess toggles are named with an eight-character prefix before the id.
            UIToggle[] girls = { info.godnessPanel.girlBtn1, info.godnessPanel.girlBtn2, info.godnessPanel.girlBtn3, info.godnessPanel.girlBtn4, info.godnessPanel.girlBtn5, info.godnessPanel.girlBtn6 };
            for (int i = 0; i < girls.Length; i++)
                girls[i].name = "goddess_" + (i + 1);
            // The contact type's drop-down in the edit screen, closed until its button is clicked.
            GameObject qq = new GameObject("qqGroup");
            qq.transform.parent = info.editPanel.transform;
            LeagueQQGroup group = qq.AddComponent<LeagueQQGroup>();
            group.selected = info.editPanel.typeTxt;
            group.grid.gameObject.SetActive(false);
            group.black.SetActive(false);
        }
        showPanel(leaguePanel.gameObject);
        leaguePanel.info.gameObject.SetActive(true);
    }

    /// <summary>
    /// The member list and the log open over the main screen.
    /// </summary>
    public void showLeagueMemberPanel()
    {
        leagueMemberPanel.gameObject.SetActive(true);
    }

    public void showLeagueMessagePanel()
    {
        leagueMessagePanel.gameObject.SetActive(true);
    }

    // Events: luck cards, witch challenge, meal, ranking, card collection
    public LuckCardExpAwardPanel luckCardExpAwardPanel;
    public LuckCardCardPanel luckCardCardPanel;
    public LuckCardPanel luckPanel;

    public void showLuckCardPanel()
    {
        if (luckPanel.itemGrid.childCount == 0)
        {
            // What the scene holds: six wishes on the wall, four log lines, the explore's ten
            // reward boxes and the particles that bounce when a card is drawn.
            for (int i = 1; i <= 6; i++)
                NGUITools.AddChild(luckPanel.itemGrid.gameObject).AddComponent<LuckCardItem>().name = "wishItem" + i;
            for (int i = 1; i <= 4; i++)
                NGUITools.AddChild(luckPanel.logsGrid.gameObject).AddComponent<UILabel>().name = "tipTxt" + i;
            for (int i = 1; i <= 10; i++)
                NGUITools.AddChild(luckCardExpAwardPanel.Grid.gameObject).AddComponent<ItemBox>().name = "ItemBox" + i;
            LuckCardStars star = NGUITools.AddChild(luckPanel.stars).AddComponent<LuckCardStars>();
            star.stars = luckPanel.stars;
            star.time = 1f;
            star.direX = star.direY = 100f;
            star.gravity = -10f;
            star.bound = -0.5f;
            luckPanel.stars.SetActive(false);
            luckPanel.endSign.SetActive(false);
            // The card, the explore and its reward strip are parts of the draw's screen.
            luckCardCardPanel.transform.parent = luckPanel.transform;
            luckPanel.explorePanel.transform.parent = luckPanel.transform;
            luckCardExpAwardPanel.transform.parent = luckPanel.transform;
        }
        showPanel(luckPanel.gameObject);
    }

    public void hideLuckCardPanel()
    {
        luckPanel.gameObject.SetActive(false);
    }

    public MagicGirlAwardPanel magicGirlAwardPanel;
    public MagicGirlBuyPanel magicGirlBuyPanel;
    public MagicGirlPanel magicGirlPanel;

    public void showMagicGirlPanel()
    {
        // The scene shows the event's end sign only once it has ended.
        magicGirlPanel.endSign.SetActive(false);
        // The buy and the award panels are parts of the event's screen.
        magicGirlBuyPanel.transform.parent = magicGirlPanel.transform;
        magicGirlAwardPanel.transform.parent = magicGirlPanel.transform;
        showPanel(magicGirlPanel.gameObject);
    }

    public void hideMagicGirlPanel()
    {
        magicGirlPanel.gameObject.SetActive(false);
    }

    public MealPanel mealPanel;

    /// <summary>
    /// The meal event opens over the main screen; it has no close of its own.
    /// </summary>
    public void showMealPanel()
    {
        mealPanel.gameObject.SetActive(true);
    }

    public WonderfulRankPanel wonderfulRankPanel;

    /// <summary>
    /// The ranking activity's first board (the role's info brings the activity); it opens over the
    /// main screen and has no close of its own.
    /// </summary>
    public void showWonderfulRankPanel()
    {
        wonderfulRankPanel.gameObject.SetActive(true);
        wonderfulRankPanel.show(Data.activity.actRank.rankList[0]);
    }

    public CardCollectPanel cardCollectPanel;

    public void showCardCollectPanel()
    {
        // The card's five stars, as the scene holds them (star1..star5).
        Transform stars = cardCollectPanel.cardSelect.stars;
        for (int i = stars.childCount + 1; i <= 5; i++)
            NGUITools.AddChild(stars.gameObject).AddComponent<UISprite>().name = "star" + i;
        showPanel(cardCollectPanel.gameObject);
    }

    public void hideCardCollectPanel()
    {
        cardCollectPanel.gameObject.SetActive(false);
    }

    // Mystery realm
    public MysteryPanel mysteryPanel;
    public VipWarningPanel vipWarningPanel;
    public TalkPanel talkPanel;
    public DiamondEffect diamond;

    private bool mysterySceneSet;

    /// <summary>
    /// As the scene holds it: the auto-run rules, the floor intro and the dice shade wait hidden,
    /// the rules' buttons inside the rules; the small map's cell (a prefab), marker and figures
    /// beside its strip, which holds only the cells.
    /// </summary>
    private void setUpMysteryScene()
    {
        if (mysterySceneSet)
            return;
        mysterySceneSet = true;
        MysteryPanel panel = mysteryPanel;
        MiniMap map = panel.events;
        foreach (Component part in new Component[] { map.Event.transform, map.mapEvent.transform, map.eventSign, map.eventAvatar, map.showAvatar })
            part.transform.parent = panel.transform;
        panel.ruleOkBtn.transform.parent = panel.autoRulePanel.transform;
        panel.ruleCloseBtn.transform.parent = panel.autoRulePanel.transform;
        foreach (GameObject go in new[] { panel.autoRulePanel, panel.shading, panel.leftImage, panel.black, panel.events.mapEvent })
            go.SetActive(false);
    }

    public void hideMystery()
    {
        mysteryPanel.gameObject.SetActive(false);
    }

    public void showVipWarningPanel(int vip)
    {
        vipWarningPanel.gameObject.SetActive(true);
        vipWarningPanel.show(vip);
    }

    public void hideVipWarningPanel()
    {
        vipWarningPanel.gameObject.SetActive(false);
    }

    public void showTalkPanel(string des, string modelLeft, string model, System.Action callback)
    {
        talkPanel.show(des, modelLeft, model, callback);
    }

    public void hideTalkPanel()
    {
        talkPanel.gameObject.SetActive(false);
    }

    // Nation war
    public LeagueWarPanel leagueWarPanel;
    //聊天按钮(国战战场中移到下方)
    public GameObject chatBtnPanel;

    public GameObject leagueWar
    {
        get { return leagueWarPanel.gameObject; }
    }

    public void showLeagueWar()
    {
        showPanel(leagueWar);
    }

    public void hideLeagueWar()
    {
        leagueWar.SetActive(false);
        showIndexPanel();
    }

    // heroes: lineup, dismissal, food, catalogue, skills, level bonus
    public HerosPanel herosPanel;
    public HeroShowListPanel heroShowListPanel;
    public HeroSkillSuccessPanel heroSkillSuccessPanel;
    public HeroExpWelfarePanel heroExpWelfarePanel;
    public HeroAwakeList heroAwakeList;

    public void showHerosPanel()
    {
        showPanel(herosPanel.gameObject);
    }

    public void hideHerosPanel()
    {
        herosPanel.gameObject.SetActive(false);
        showIndexPanel();
    }

    public void showHeroShowListPanel()
    {
        showPanel(heroShowListPanel.gameObject);
    }

    public void showCardPanel(HeroInfo info)
    {
        cardPanel.show(info);
    }

    /// <summary>
    /// The skills of the first fielded hero reached their level.
    /// </summary>
    public void showHeroSkillSuccessPanel()
    {
        heroSkillSuccessPanel.show(((HeroInfo)Data.hero.fightList[1]).skill_level);
    }

    /// <summary>
    /// The squad's level bonus: the highest tier whose num_req fielded heroes are at level_req or
    /// above, none if no tier is reached.
    /// </summary>
    public void showHeroExpWelfarePanel()
    {
        hero_level_bonus reached = null;
        foreach (hero_level_bonus bonus in Cache.HeroLevelBonusList.Values)
        {
            int num = 0;
            foreach (HeroInfo info in Data.hero.fightList.Values)
            {
                if (info.level >= bonus.level_req)
                    num++;
            }
            if (num >= bonus.num_req && (reached == null || bonus.id > reached.id))
                reached = bonus;
        }
        heroExpWelfarePanel.show(reached);
    }

    public void showHeroAwakeList()
    {
        showPanel(heroAwakeList.gameObject);
    }

    public void hideHeroAwakeList()
    {
        heroAwakeList.gameObject.SetActive(false);
        showIndexPanel();
    }
}
