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
        Socket.addCallBack(CMD.Chat_msg, chatPanel.onMsg);
    }

    void Start()
    {
        showIndexPanel();
        playIndexMusic();
    }

    void OnDestroy()
    {
        Socket.removeCallBack(CMD.Chat_msg, chatPanel.onMsg);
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
    /// No activity screen is in src: back to the main screen, whose gift buttons open the activities.
    /// </summary>
    public void showActivityPanel(bool first)
    {
        if (nowPanel != indexPanel.gameObject)
            nowPanel.SetActive(false);
        showIndexPanel();
    }
}
