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
    }

    void OnDestroy()
    {
        if (GameSocket.main == this)
            GameSocket.main = null;
    }

    public void showIndexPanel()
    {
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
    /// What the scene holds for the forge: the slot toggles are one group, and each tick (the dragon
    /// stone, the three qualities) sits in its own checkbox, which shows the tick while it is on.
    /// </summary>
    private void setUpMergeScene()
    {
        NewEquipMergePanel panel = mergePanel1;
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
}
