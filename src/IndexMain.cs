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
}
