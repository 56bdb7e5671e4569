/*
 * Runs the startup scene. Start applies the frame rate, no-sleep and saved audio settings, clears
 * local notifications, loads the GameSetting and language ini files into Manager and GlobalTools,
 * starts remote logging and asks ResourceManager to sync resources. Progress reports from the sync
 * reach SetLoadingPercentage, which moves the light ball and fill bar and, at 100, marks the
 * client up to date and switches to Login. Update can also switch to Login once Res.hasCache
 * becomes true while checkCache is set.
 */
using System;
using UnityEngine;
using LitJson;

public class DownLoadMain : BaseMonoBehaviour
{
    public GameObject DialogPanel;
    public GameObject DiamondsDialogPanel;
    private bool checkCache = false;
    private IniFile gameSetting;
    public UILabel showInfoTxt;
    public UILabel perTxt;
    public GameObject lightBall;
    public UISprite line;
    private AsyncOperation op;

    /// <summary>
    /// The bar runs from x -286 to 286, 572 units wide.
    /// </summary>
    private const int startX = -286;
    private const int endX = 286;

    void Awake()
    {
       
    }

    void Start()
    {
        initSetting();
    }

    private void initSetting()
    {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Shader.WarmupAllShaders();
        // A saved level of 1 means on, and a missing key defaults to 1; any other value mutes.
        int musicLevel = ES2.Exists("UserInfo.txt?tag=music") ? ES2.Load<int>("UserInfo.txt?tag=music") : 1;
        int sfxLevel = ES2.Exists("UserInfo.txt?tag=sfx") ? ES2.Load<int>("UserInfo.txt?tag=sfx") : 1;
        SoundManager.MuteMusic(musicLevel != 1);
        SoundManager.MuteSFX(sfxLevel != 1);

        CleanNotification();
        Time.timeScale = 1f;
        GlobalTools.isUpToDate = false;

        SoundManager.PlayConnection("DownLoad");
        // Must come before RemoteLog.Instance.Start, which reads LogIP and LogPort that this call
        // fills.
        LoadGameSetting(); //开始更新，并初始化游戏配置文件。
        RemoteLog.Instance.Start(GlobalTools.LogIP,GlobalTools.LogPort);
        Debuger.Log("Current Platform is " + Application.platform);
        if (DialogPanel != null)
            DialogPanel.SetActive(true);
        if (DiamondsDialogPanel != null)
            DiamondsDialogPanel.SetActive(true);
        CheckQuit.Instance.init();
        // Puts the ball and bar at the start before the sync reports anything.
        SetLoadingPercentage(0);
        ResourceManager.Instance.syncResource(showInfoTxt,SetLoadingPercentage);
        Debug.Log("Init finished");
    }

    private void SetLoadingPercentage(int progress)
    {
        // At progress 50, per = 0.5 * 572 = 286, the ball sits at -286 + 286 = 0, the fill is 0.5
        // and the text reads "50 %".
        float per = progress / 100f*(endX-startX);
        lightBall.transform.localPosition = new Vector3(startX+per,lightBall.transform.localPosition.y);
        line.fillAmount = progress/100f;
        perTxt.text = "" + progress+" %";
        if (progress >= 100) PreLoad();
    }

    void Update()
    {
        if (checkCache)
        {
            if (Res.hasCache)
            {
                showInfoTxt.text = "汪！汪！";
                checkCache = false;
                GlobalTools.GotoStage("Login");
            }
        }

    }

    private void PreLoad()
    {
        // Lets Update also move to Login when the cache becomes ready.
        checkCache = true;
        GlobalTools.isUpToDate = true;
        GlobalTools.GotoStage("Login");
    }

    public void loginCallBack(JsonData msg)
    {
        Data.role.initData(msg["data"]);
        GlobalTools.GotoStage("Index");
        Socket.removeCallBack(CMD.Role_logins, loginCallBack);
    }
    
    private bool IsLogin()
    {
        if (ES2.Exists("UserInfo.txt?tag=username"))
        {
            Debuger.Log("UserName->" + ES2.Load<string>("UserInfo.txt?tag=username"));
            // A non-empty saved username counts as logged in only when debug mode is off.
            if (ES2.Load<string>("UserInfo.txt?tag=username") != string.Empty)
                return !GlobalTools.GameDebug;
        }
        return false;
    }

    private void LoadGameSetting()
    {
        gameSetting = new IniFile("GameSetting",false);
        Manager.GameSetting = gameSetting;
        Manager.Language = new IniFile("Lan_zh_cn", false);
        Manager.Language.goTo("Language");
        gameSetting.goTo("Setting");
        // Any non-zero value in the ini turns these flags on.
        GlobalTools.GameDebug = gameSetting.GetInt("debug", 0) == 0?false:true;
        GlobalTools.LoadLocal = gameSetting.GetInt("LoadLocal", 0) == 0 ? false : true;
        GlobalTools.GameIP = gameSetting.GetString("ip", "");
        GlobalTools.GameUrl = gameSetting.GetString("url", "");
        GlobalTools.GamePort = gameSetting.GetInt("port", 0);
        GlobalTools.LogIP = gameSetting.GetString("LogIP", "");
        GlobalTools.LogPort = gameSetting.GetInt("LogPort", 0);
        Debuger.EnableLog = gameSetting.GetInt("showLog", 0) == 0 ? false : true;
    }

    //清除本地推送
    private void CleanNotification()
    {
        UnityEngine.iOS.NotificationServices.ClearLocalNotifications();
        UnityEngine.iOS.NotificationServices.CancelAllLocalNotifications();
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
        }
        else
        {
        }
    }
}
