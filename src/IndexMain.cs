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

    // Daily activities and check-in
    public DailyPanel dailyPanel;
    public SignInPanel signInPanel;

    public void showDailyPanel()
    {
        nowPanel.SetActive(false);
        showPanel(dailyPanel.gameObject);
    }

    public void hideDailyPanel()
    {
        dailyPanel.gameObject.SetActive(false);
    }

    public void showSignIn()
    {
        nowPanel.SetActive(false);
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
}
