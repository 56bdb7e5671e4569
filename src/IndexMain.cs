using UnityEngine;
using LitJson;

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
        JsonData da = new JsonData();
        da["id"] = id;
        Socket.Send(CMD.UnionWar_enterland, da);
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
}
