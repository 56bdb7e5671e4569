/*
 * Runs the login screen. After the banquan panel closes, showEnterGame either shows the debug
 * controls or starts an SDK login. That login calls getServerState, which polls a queue-state
 * request and then fetches the server list, passing a default server to serverSelect. Both web
 * requests share the field w and are polled every 0.1 s through InvokeRepeating, with failures
 * retried by Invoke after a delay. When the socket answers Role_logins, loginCallBack checks the
 * client version and syncs the resource cache if needed. SetLoadingPercentage then either plays
 * the movie and opens role creation or loads the role and moves to the Index stage.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

using LitJson;
using DG.Tweening;

public class LoginMain : BaseMonoBehaviour
{
    public Transform parent;
    public UIInput username;
    public UIInput password;
    public UILabel showInfo;
    public UILabel versionTxt;
    public UILabel userTxt;
    public UILabel showTxt;
    public UILabel qqTxt;

    //字体
    public UIFont font;
    //文本控件
    public UILabel testText;
    public UIButton testBtn;
    public UIButton outBtn;
    public UIButton debugBtn;
    public UIButton reportBtn;
    public UIButton loginBtn;

    //播放视频
    public MobileMovie movie;
    public GameObject plane;
    //创建角色
    private CreatePanel create;
    private NoticePanel notice;
    //排队界面
    private WaitingPanel waiting;
    //黑幕
    public GameObject black;
    public GameObject bg;
    //测试界面
    public GameObject debugObj;

    public UITexture logo;
    public UITexture logo2;

    public UITexture loading;
    public UILabel loadingTipTxt;
    public UILabel tipTxt;

    public BanquanPanel banquanPanel;

    public ServerSelectPanel serverSelect;



    //渠道，用户名
    private string channelName;
    private string userNameStr;

    /// <summary>
    /// Holds whichever request was started last, either server state or server list. The running
    /// poll always reads this field, so starting a new request replaces what the poll sees.
    /// </summary>
    private WWW w;

    /// <summary>
    /// Set to true when a login attempt starts and cleared in getServerState once the SDK hands
    /// back a user. showCheckLogin reveals the login button only while this is still true.
    /// </summary>
    private bool checkLogin;

    /// <summary>
    /// Static, so the character list is loaded from Resources once per process and reused by later
    /// FixBrokenWord calls, even on new instances.
    /// </summary>
    private static string chineseTxt;

    /// <summary>
    /// The login payload, stored by loginCallBack. SetLoadingPercentage reads it later, possibly
    /// after an asynchronous cache sync has finished.
    /// </summary>
    private JsonData dic;

    /// <summary>
    /// Dot counter for showGetInfoTxt, kept in the range 1 to 3 after the first tick.
    /// </summary>
    private int getCount;

    /// <summary>
    /// Start runs after Awake and OnEnable. The debug button and password field are hidden when
    /// GlobalTools.isBanshu is set, and the banquan panel calls showEnterGame when it is done.
    /// </summary>
    public void Start()
    {
        DOTween.Init();
        debugBtn.gameObject.SetActive(!GlobalTools.isBanshu);
        password.gameObject.SetActive(!GlobalTools.isBanshu);
        banquanPanel.show(showEnterGame);
        password.value = "braleza2";
    }

    /// <summary>
    /// Both outBtn and loginBtn lead to LoginGame, and the test button goes straight to the Debug
    /// stage. The final three calls clear the cache, tips and global Data so nothing from an
    /// earlier session survives a return to this screen.
    /// </summary>
    public void Awake()
    {
        UIEventListener.Get(outBtn.gameObject).onClick = onClick;
        UIEventListener.Get(debugBtn.gameObject).onClick = onClick;
        UIEventListener.Get(reportBtn.gameObject).onClick = onClick;
        UIEventListener.Get(loginBtn.gameObject).onClick = onClick;
        UIEventListener.Get(testBtn.gameObject).onClick = go => EnterDebug();

        black.SetActive(false);
        debugObj.SetActive(false);
        serverSelect.gameObject.SetActive(false);

        Cache = null;
        Tip.removeAllTips();
        Data.clearAllData();
    }
    /// 打包成字体.
    public void FixBrokenWord()
    {
        // Loads the character list once. It then asks the dynamic font to rasterise every
        // character into its texture, so later labels do not show missing glyphs, and logs the
        // resulting texture size.
        if (string.IsNullOrEmpty(chineseTxt))
        {
            TextAsset unicodes = Resources.Load("cn_characters") as TextAsset;
            chineseTxt = unicodes.ToString();
        }

        // A temporary label holding the full character list, cloned from testText and removed
        // again at the end.
        UILabel label = NGUITools.AddChild(gameObject, testText.gameObject).GetComponent<UILabel>();
        label.text = chineseTxt;

        font.dynamicFont.RequestCharactersInTexture(chineseTxt);
        Texture t = font.material.mainTexture;
        Debug.Log(String.Format("texture:{0}   {1}", t.width, t.height));

        // DestroyImmediate removes the temporary label within this call, so it never reaches a
        // rendered frame.
        DestroyImmediate(label.gameObject);
    }    

    /// <summary>
    /// Invoked 3 s after an automatic login starts. The button appears only if getServerState has
    /// not yet run and BralezaSDK still reports no login, which gives the user a way to retry.
    /// </summary>
    public void showCheckLogin()
    {
        if (checkLogin && !BralezaSDK.isLogin)
        {
            loginBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Identifies which button raised the event by comparing the sender with each button's
    /// GameObject.
    /// </summary>
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == outBtn.gameObject)
        {
            LoginGame();
        }
        else if (go == debugBtn.gameObject)
        {
            debugEnter();
        }
        else if (go == reportBtn.gameObject)
        {
            // Only sends the request. The reply arrives through the Role callback registered in
            // OnEnable and is handled by getNoticeBack.
            Socket.Send(CMD.Notice_getinfo);
        }
        else if (loginBtn.gameObject == go)
        {
            LoginGame();
        }

    }

    /// <summary>
    /// Used as the completion callback of Manager.login and by the retry timer through
    /// getServerStateDelay. It stops the waiting dots, keeps channel and user for retries, and
    /// builds a URL signed with TakenTools.getSign over channel plus user name.
    /// </summary>
    void getServerState(string channel, string userName)
    {
        CancelInvoke("showGetInfoTxt");
        showTxt.gameObject.SetActive(false);

        userTxt.text = "[ffff00]用户ID:" + userName + "[-]";

        // Clearing this here stops the pending showCheckLogin from showing the login button once
        // the SDK has answered.
        checkLogin = false;
        loginBtn.gameObject.SetActive(false);
        channelName = channel;
        userNameStr = userName;
        Manager.loginMsg.channelEx = channel;
        WWWForm form = new WWWForm();
        form.AddField("getServerState", "hehe");
        string url = "http://" + GlobalTools.GameUrl + "/Tool_Version/queue/pf/" + channel + "/uid/" + userName + "/sign/" + TakenTools.getSign(channelName + userName);
        Debug.Log("severState->" + url);
        w = new WWW(url, form);

        showInfo.text = "检查服务器状态";
        // Polls every 0.1 s, starting after 0.1 s, until the request finishes.
        InvokeRepeating("checkServerState", .1f, .1f);
    }

    /// <summary>
    /// Outcomes of the poll: an error retries after 2 s, and an unparsable body goes straight to
    /// the server list. ok == 1 closes any waiting panel and loads the list, val &lt; 0 shows an
    /// invalid-parameter message and retries, and val == 0 loads the list. Any positive val is
    /// treated as a queue position: for ok = 0 and val = 15, the waiting panel shows 15 and the
    /// state is requested again after 2 s.
    /// </summary>
    void checkServerState()
    {
        if (w.isDone)
        {
            // Polling is cancelled as soon as the request finishes, so each request is evaluated
            // exactly once.
            CancelInvoke("checkServerState");
            if (w.error != null)
            {
                showInfo.text = "服务器状态获取失败" + w.error;
                Invoke("getServerStateDelay", 2);
            }
            else
            {
                Debug.Log("服务器列表数据：" + w.text);
                showInfo.text = "还在仔细检查！";
                // JsonUtility fills only the public fields ok and val of ServerState.
                ServerState state = JsonUtility.FromJson<ServerState>(w.text);
                if (state == null)
                {
                    getServerListDelay();
                }
                else
                {
                    if (state.ok == 1)
                    {
                        if (waiting != null)
                        {
                            Destroy(waiting.gameObject);
                            waiting = null;
                        }

                        getServerListDelay();
                    }
                    else if (state.val < 0)
                    {
                        Invoke("getServerStateDelay", 2);
                        showInfo.text = "非法参数";
                    }
                    else if (state.val == 0)
                    {
                        getServerListDelay();
                    }
                    else
                    {
                        Invoke("getServerStateDelay", 2);
                        if (waiting == null)
                        {
                            // The waiting panel is created once and reused on each later poll. It
                            // is only destroyed in the ok == 1 branch.
                            waiting = ToolKit.loadPrefab<WaitingPanel>("panles/WaitingPanel", parent, "WaitingPanel");
                        }
                        waiting.show(state.val);
                    }
                }
            }
        }
    }

    void getServerStateDelay()
    {
        getServerState(channelName, userNameStr);
    }

    /// <summary>
    /// Unlike the state request, this URL uses the name segment and carries no signature. The new
    /// request replaces w.
    /// </summary>
    void getServerList(string channel, string userName)
    {
        WWWForm form = new WWWForm();
        form.AddField("getServerList", "hehe");
        string url = "http://" + GlobalTools.GameUrl + "/Tool_Version/getServers/pf/" + channel + "/name/" + userName;
        Debug.Log("severList->" + url);
        w = new WWW(url, form);

        Debuger.Log("开始获取服务器列表");
        showInfo.text = "开始获取服务器列表";

        InvokeRepeating("checkServerList", .1f, .1f);
    }

    void getServerListDelay()
    {
        getServerList(channelName, userNameStr);
    }

    /// <summary>
    /// Reads the optional keys qq, vip and self and the required key list. It rebuilds
    /// Data.serverAllList and Data.serverSelfList, then chooses which server serverSelect shows
    /// first.
    /// </summary>
    void checkServerList()
    {
        if (w.isDone)
        {
            CancelInvoke("checkServerList");
            if (w.error != null)
            {
                showInfo.text = "服务器列表获取失败" + w.error;

                Invoke("getServerListDelay", 3);
            }
            else
            {
                Debuger.Log("服务器列表数据：" + w.text);
                showInfo.text = "服务器列表获取成功！";

                JsonData json = JsonMapper.ToObject(w.text);
                
                // Viewing the JsonData as an IDictionary allows Contains checks on optional keys
                // before they are read.
                System.Collections.IDictionary dic = json;

                if (dic.Contains("qq"))
                {
                    qqTxt.text = json["qq"].ToString();
                }

                if (dic.Contains("vip"))
                {
                    GlobalTools.VIP = (dic["vip"].ToString() == "1");
                    // When vip is present, the label is replaced whatever its value.
                    // GlobalTools.VIP becomes true only when the value is "1".
                    qqTxt.text = ("您是VIP用户");
                }


                // Each entry of list is converted with json2info, so the map keys are ignored and
                // only the values matter.
                System.Collections.IDictionary serverDiz = json["list"];
                bool contains = dic.Contains("self");

                System.Collections.IDictionary selfDiz = null;
                if (contains)
                {
                    selfDiz = json["self"];
                    // A self key that is present but null is treated the same as a missing one.
                    if (selfDiz == null)
                    {
                        contains = false;
                    }

                }
                // Both lists are cleared first, so repeated fetches after retries do not add
                // duplicate entries.
                Data.serverAllList.Clear();
                Data.serverSelfList.Clear();
                foreach (DictionaryEntry de in serverDiz)
                {
                    ServerInfo info = Data.role.json2info<ServerInfo>((JsonData)de.Value);
                    Data.serverAllList.Add(info);
                };

                if (contains)
                {
                    foreach (DictionaryEntry de in selfDiz)
                    {
                        ServerInfo info = Data.role.json2info<ServerInfo>((JsonData)de.Value);
                        Data.serverSelfList.Add(info);
                    };
                }


                debugObj.SetActive(false);

                // With no servers, a message is shown and no default server is passed on.
                if (Data.serverAllList == null || Data.serverAllList.Count == 0)
                {
                    showInfo.text = "服务器列表为空,请联系游戏管理员！";
                    return;
                }
                // Picks the player's own server with the largest time. For own servers with times
                // 100, 300 and 200, the one with 300 is chosen; on a tie the earlier entry is
                // kept.
                ServerInfo lastServer = null;
                if (contains)
                {
                    for (int i = 0; i < Data.serverSelfList.Count; i++)
                    {
                        ServerInfo info = (ServerInfo)Data.serverSelfList[i];
                        if (lastServer == null || info.time > lastServer.time)
                        {
                            lastServer = info;
                        }

                    }
                }
                
                Debuger.Log("服务器数量：" + Data.serverAllList.Count + "," + Data.serverSelfList.Count);
                // Without any own server, the default is the last entry in the full list.
                lastServer = lastServer ?? (ServerInfo)Data.serverAllList[Data.serverAllList.Count - 1];

                serverSelect.showServerInfo(lastServer);
            }
        }
    }

    /// <summary>
    /// Turns off Debuger logging before every login, whether started automatically or by a button.
    /// </summary>
    private void LoginGame()
    {
        Debuger.EnableLog = false;
        LoginAndGetServer();
    }

    /// <summary>
    /// When GlobalTools.GotoInitDate returns false, nothing else runs, including callback
    /// registration. Otherwise saved credentials are restored from ES2 and the three socket replies
    /// are subscribed.
    /// </summary>
    public void OnEnable()
    {
        if (!GlobalTools.GotoInitDate())
            return;


        showInfo.text = string.Empty;
        if (ES2.Exists("UserInfo.txt?tag=username"))
        {
            username.value = ES2.Load<string>("UserInfo.txt?tag=username");
            password.value = ES2.Load<string>("UserInfo.txt?tag=userpsw");
        }

        if (Socket != null)
        {
            Socket.InitHandler();
            Socket.addCallBack(CMD.Role_logins, loginCallBack);
            Socket.addCallBack(CMD.Notice_getinfo, getNoticeBack);
            Socket.addCallBack(CMD.Role_version, getVersion);
        }
        showVersion(0, 0);
    }

    /// <summary>
    /// The label shows app version, cache and server version. ClientTime is the second
    /// dot-separated part of Application.version: "1.25.3" gives 25, the value loginCallBack
    /// compares with the server's client version.
    /// </summary>
    void showVersion(int cache, int version)
    {
        versionTxt.text = "version：" + Application.version + "." + cache + "." + version;
        GlobalTools.ClientTime = Convert.ToInt64(StringUtil.Split(Application.version, ".")[1]);
    }

    void testNetWork()
    {
    }

    /// <summary>
    /// Mirrors OnEnable by removing the same three callbacks. CancelInvoke with no argument also
    /// stops any polling, retry, dot animation and showCheckLogin timer still pending.
    /// </summary>
    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Role_logins, loginCallBack);
            Socket.removeCallBack(CMD.Notice_getinfo, getNoticeBack);
            Socket.removeCallBack(CMD.Role_version, getVersion);
        }
        CancelInvoke();
    }



    /// <summary>
    /// Reads data.version and data.cache from the Role_version reply and refreshes the version
    /// label.
    /// </summary>
    private void getVersion(JsonData msg)
    {
        int version = (int)msg["data"]["version"];
        int cache = (int)msg["data"]["cache"];
        showVersion(cache, version);
    }

    private void getNoticeBack(JsonData msg)
    {
        NoticeInfo info = Data.role.json2info<NoticeInfo>(msg["data"]);
        showNotice(info);
    }

    private void showNotice(NoticeInfo noticeInfo)
    {
        // A new NoticePanel is loaded for every reply. The panel destroys itself when closed or
        // when it has no notices.
        notice = ToolKit.loadPrefab<NoticePanel>("panles/NoticePanel", parent, "NoticePanel");

        notice.show(noticeInfo);
    }

    /// <summary>
    /// Stores the payload, fires the loginServer report and records client, cache version and cache
    /// URL. It stops with an update dialog when the client is too old; otherwise it starts the
    /// cache sync or completes at 100 at once.
    /// </summary>
    public void loginCallBack(JsonData msg)
    {
        dic = msg["data"];
        int cacheVer = (int)msg["data"]["version"];
        int clientVer = (int)msg["data"]["client"];
        string cacheUrl = msg["data"]["cache_url"].ToString();
        string serverId = msg["data"]["server_id"].ToString();
        Data.role.record_server_time = StringUtil.GetTimeStamp();
        //是否区分CacheVer = 0是热更
        bool changeCacheVer = (GlobalTools.CacheVer > 0 && GlobalTools.CacheVer != cacheVer);

        // Signed over channel, user name and server id. The request is sent and its response is
        // not read.
        string url = "http://" + GlobalTools.GameUrl + "/Tool_Version/loginServer/pf/" + channelName + "/name/" + Data.Manager.loginMsg.userName + "/serverid/" + serverId + "/sign/" + TakenTools.getSign(channelName + Data.Manager.loginMsg.userName + serverId);
        Debug.Log("loginServer->" + url);
        WWW www = new WWW(url);

        GlobalTools.ClientVer = clientVer;
        // changeCacheVer was computed from the old CacheVer before this overwrite, so the order
        // matters. A stored 3 and a received 4 give true, while a stored 0 never forces a resync
        // on its own.
        GlobalTools.CacheVer = cacheVer;
        GlobalTools.CacheUrl = cacheUrl;
        Debug.Log("CacheUrl->" + GlobalTools.CacheUrl);
        // If the server's client version is above ClientTime, for example 26 against an app
        // version of "1.25.x", the update dialog opens and loading is skipped.
        if (GlobalTools.ClientVer > GlobalTools.ClientTime)
        {
            string client_url = msg["data"]["client_url"].ToString();
            string goUrl = "https://itunes.apple.com/cn/app/idAPP_ID_PLACEHOLDER";
            // client_url is read as ";"-separated entries. The first entry containing the bundle
            // identifier supplies the text after its first "|" as the target; with no match, the
            // fixed store URL stays.
            string[] apkMsg = StringUtil.Split(client_url, ";");
            for (int i = 0; i < apkMsg.Length; i++)
            {
                if (apkMsg[i].IndexOf(Application.bundleIdentifier, StringComparison.Ordinal) != -1)
                {
                    goUrl = StringUtil.Split(apkMsg[i], "|")[1];
                    break;
                }
            }
            // goUrl is empty only when a matched entry has nothing after its "|". In that case the
            // dialog button exits instead of opening a URL.
            string updateMsg = string.IsNullOrEmpty(goUrl)? "请去原渠道获取最新下载包.":"你的客户端版本需要更新.";
            Dialog.show("提示",updateMsg,
                 (yes) =>
                 {
                     if (!string.IsNullOrEmpty(goUrl))
                     {
                         Application.OpenURL(goUrl);
                        
                     }
                     else
                     {
                         Manager.exit();
                     }
                 }
                     , 1, null);

                showInfo.text = "你的客户端版本需要更新";
            return;
        }

        // Random.Range with integers excludes the upper bound, so the tip key is one of
        // LoadingTip.0 through LoadingTip.4.
        loadingTipTxt.text = Manager.Language.GetString("LoadingTip." + UnityEngine.Random.Range(0, 5), string.Empty);
        loading.gameObject.SetActive(true);

        // Resources are synced when no cache exists or the cache version changed. The sync reports
        // progress through SetLoadingPercentage; otherwise the method is called directly with 100.
        if (!Res.hasCache || changeCacheVer)
        {
            UnitySingleton<ResourceManager>.Instance.syncCache(tipTxt, SetLoadingPercentage);
        }
        else
        {
            SetLoadingPercentage(100);
        }
    }

    /// <summary>
    /// Does nothing until progress reaches 100. At completion, a payload with a create key starts
    /// role creation after the movie. Any other payload loads role and sign-in data, sends
    /// statistics and the Game_Login call, applies saved permission flags and enters the Index
    /// stage.
    /// </summary>
    void SetLoadingPercentage(int progress)
    {
        if (progress >= 100)
        {
            Manager.Language.errorList = CacheData.Instance.ErrorCodeList;
            System.Collections.IDictionary data = dic;
            if (data.Contains("create"))
            {
                loading.gameObject.SetActive(false);
                showMovie(() =>
                {
                    create = ToolKit.loadPrefab<CreatePanel>("panles/CreatePanel", parent, "CreatePanel");
                    create.show(username.value);
                });
            }
            else
            {
                Data.role.initData(dic);
                Data.role.init();
                if (data.Contains("signIn"))
                {
                    Data.signIn.initData(dic["signIn"]);
                    Data.signIn.init();
                }
                // Run after role init, so the local clock starts from the server time just loaded.
                Data.role.local_time = Data.role.server_time;

                // A statistics request signed over channel, user, "logined" and platform. It is
                // started and never read.
                WWW stat = new WWW("http://stat.game.example/Tool_Stat/up/channel/" + BralezaSDK.instance.getChannel() + "/uid/" + username.value + "/type/logined/plat/" + Application.platform + "/sign/" + TakenTools.getSign(BralezaSDK.instance.getChannel() + username.value + "logined" + Application.platform));
                Manager.Game_Login(Data.role.uid, GameManager.Gender.reyun_o, "-1", Data.role.server_id + "", Data.role.level, Data.role.role_name);
                // A saved IsSuper flag takes precedence and sets both isSuper and isGm. IsGM is
                // only read when IsSuper is absent.
                if (ES2.Exists("UserInfo.txt?tag=IsSuper"))
                {
                    Data.role.isSuper = (ES2.Load<string>("UserInfo.txt?tag=IsSuper") == "1");
                    Data.role.isGm = Data.role.isSuper;
                }
                else if (ES2.Exists("UserInfo.txt?tag=IsGM"))
                {
                    Data.role.isGm = ES2.Load<string>("UserInfo.txt?tag=IsGM") == "1";
                }
                GlobalTools.GotoStage("Index");
            }
        }
    }

    /// <summary>
    /// The background stays hidden while the movie plays. The callback runs before the background
    /// returns and the movie and plane are hidden, whether the movie ended or was skipped.
    /// </summary>
    public void showMovie(Action callback)
    {
        bg.SetActive(false);
        plane.gameObject.SetActive(true);
        movie.gameObject.SetActive(true);
        movie.show(() =>
        {
            if (callback != null)
            {
                callback();
            }
            bg.SetActive(true);
            movie.gameObject.SetActive(false);
            plane.gameObject.SetActive(false);
        });

    }

    /// <summary>
    /// Restarts the once-per-second dot animation and marks a login as pending. It then hands
    /// getServerState to Manager.login as the callback that receives channel and user id.
    /// </summary>
    public void LoginAndGetServer()
    {
        CancelInvoke("showGetInfoTxt");
        InvokeRepeating("showGetInfoTxt", 1, 1);
        showTxt.gameObject.SetActive(true);
        checkLogin = true;
        Manager.login(username.value, getServerState);
    }

    /// <summary>
    /// getCount runs 1, 2, 3 and then wraps from 4 back to 1, so the prompt cycles through one to
    /// three trailing dots.
    /// </summary>
    void showGetInfoTxt()
    {
        getCount++;
        if (getCount % 4 == 0)
        {
            getCount = 1;
        }

        string str = "点击登陆进入游戏";
        for (int i = 0; i < getCount; i++)
        {
            str += ".";
        }
        showTxt.text = str;
    }

    /// <summary>
    /// The debug path reads the password field as the channel, matching the message about user name
    /// or channel. Both values are saved to ES2 so OnEnable can restore them.
    /// </summary>
    void debugEnter()
    {
        if (username.value == string.Empty || password.value == string.Empty)
        {
            showInfo.text = "用户名或渠道为空！";
            return;
        }

        ES2.Save<string>(username.value, "UserInfo.txt?tag=username");
        ES2.Save<string>(password.value, "UserInfo.txt?tag=userpsw");

        LoginMsg msg = new LoginMsg();
        msg.userName = username.value;
        // A fresh LoginMsg holding only the user name becomes the current login message before the
        // state request starts.
        Manager.loginMsg = msg;
        getServerState(password.value, username.value);
    }

    public void EnterDebug()
    {
        GlobalTools.GotoStage("Debug");
    }

    bool checkNetWork()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Called by the banquan panel when it finishes. In debug mode the debug controls are shown and
    /// no login starts. Otherwise sharing is turned off for one channel, the fallback button is
    /// scheduled after 3 s, and login begins at once.
    /// </summary>
    private void showEnterGame()
    {
        if (GlobalTools.GameDebug)
        {
            debugObj.SetActive(true);
            loginBtn.gameObject.SetActive(false);
        }
        else
        {
            string channel = BralezaSDK.instance.getChannel();
            if (channel == "huawei")
            {
                GlobalTools.HasShare = false;
            }
            debugObj.SetActive(false);
                loginBtn.gameObject.SetActive(false);
                Invoke("showCheckLogin", 3);
                LoginGame();
        }
    }

    private void showLoginMovie()
    {
    }
}
