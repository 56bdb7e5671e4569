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
        Socket.addCallBack("Change", Data.onChange);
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
        indexPanel.gameObject.SetActive(false);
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
        if (msg["data"].ContainsKey("explore"))
        {
            Data.adventure.initData(msg["data"]["explore"]);
            Data.adventure.Init = true;
        }
        checkGemTip();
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
    /// Where to get a material: the guide text of its setting.
    /// </summary>
    public void showMergyGuidePanel(string guide)
    {
        Tip.show(guide);
    }

    /// <summary>
    /// The mystery realm opens at the floor (its screen comes with the mystery realm).
    /// </summary>
    public void showMysteryPanel(int id)
    {
        Data.mystery.id = id;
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
}
