/*
 * A server selection screen. showServerInfo stores the chosen zone in Data.role and parses
 * host:port. If the server is open to this player, it connects after 0.5 s; delayConnect enables
 * the buttons on success and requests notices at most once a day. Pressing go then asks for the
 * uid, whose reply fills Data.role and is reported through Manager.setExtData. The select button
 * swaps to the list panel, which returns here through serverList.serverSelect.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public class ServerSelectPanel : BaseMonoBehaviour
{

    public GameObject logo;
    public GameObject selectBtn;
    public GameObject goBg;
    public GameObject lightObj;
    public GameObject testBtn;

    public UISprite stateSp;
    public UIButton reportBtn;
    public UILabel areaNumTxt;
    public UILabel areaNameTxt;
    public UIButton goBtn;
    public ServerListPanel serverList;
    private ServerInfo nowInfo;
    private bool selected;

    /// <summary>
    /// These are the objects hidden by hideAll: logo, selectBtn and goBg.
    /// </summary>
    ArrayList movieList;
    UISpriteAnimation[] eyeList;
    Vector3[] toList;
    Vector3[] fromList;
    static bool isPlay;
    private bool isFirst = false;

    void Awake()
    {
        UIEventListener.Get(goBtn.gameObject).onClick = onClick;
        UIEventListener.Get(selectBtn).onClick = onClick;
        UIEventListener.Get(testBtn).onClick = onClick;
        serverList.serverSelect = this;
        movieList = new ArrayList { logo, selectBtn, goBg };

        toList = new Vector3[5];
        fromList = new Vector3[5];

        eyeList = new UISpriteAnimation[5];
        for (int i = 0; i < 5; i++)
        {
        }
    }

    void Start()
    {
        // playMovie hides the logo too, leaving only the background and select button shown.
        playMovie();
        isPlay = true;
    }
    void OnEnable()
    {
        // Reply handlers are registered only while enabled and removed in OnDisable, so replies
        // are routed here only while the panel is active.
        if (Socket)
        {
            Socket.addCallBack(CMD.Role_getUid, getUidCallBack);
            Socket.addCallBack(CMD.Role_version, getVersion);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Role_getUid, getUidCallBack);
            Socket.removeCallBack(CMD.Role_version, getVersion);
        }
    }

    void getVersion(JsonData msg)
    {
    }

    void getUidCallBack(JsonData msg)
    {
        // Copies uid, level and role_name into Data.role; the (int) cast is LitJson's conversion,
        // which throws if level is not an int.
        string uid = msg["data"]["uid"].ToString();
        int level = (int)msg["data"]["level"];
        string role_name = msg["data"]["role_name"].ToString();


        Data.role.uid = uid;
        Data.role.level = level;
        Data.role.role_name = role_name;

        // isFirst is only set inside reportBraleza, so the reg stat request goes out on each uid
        // reply until a role without a name has been reported once.
        if (!isFirst)
        {
            // Sends a registration stat request signed over channel, uid, "reg" and platform; the
            // WWW is started and not kept.
            WWW www = new WWW(@"http://stats.game.example/Tool_Stat/up/channel/" + BralezaSDK.instance.getChannel() + @"/uid/" + Data.role.uid + @"/type/reg/plat/" + Application.platform + @"/sign/" + TakenTools.getSign(BralezaSDK.instance.getChannel() + Data.role.uid + "reg" + Application.platform));
        }
        reportBraleza();

    }

    /// <summary>
    /// Sends role details as one JSON object to Manager.setExtData. A role without a name is
    /// reported as a fixed prefix plus its uid, and the first such report also registers the role
    /// through Manager.Game_Register. Zone id and name come from the last showServerInfo call.
    /// </summary>
    void reportBraleza()
    {

        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("ACTION", "1");
        param.Add("ROLE_ID", Data.role.uid);
        if (!String.IsNullOrEmpty(Data.role.role_name))
        {
            param.Add("ROLE_NAME", Data.role.role_name);
        }
        else
        {
            param.Add("ROLE_NAME", "石之勇者" + Data.role.uid);
            if (!isFirst)
            {
                isFirst = true;
                Manager.Game_Register(Data.role.uid, GameManager.Gender.reyun_o, "-1", Data.role.server_id + "", Manager.loginMsg.channel, "石之勇者" + Data.role.uid);
            }
        }
        param.Add("ROLE_LEVEL", Data.role.level + "");
        param.Add("ZONE_ID", Data.role.zone_id);
        param.Add("ZONE_NAME", Data.role.zone_name);
        param.Add("BALANCE", Data.role.gold + "");
        param.Add("VIP", "1");
        param.Add("PARTY_NAME", "无帮派");
        param.Add("app_version", "app_version");
        param.Add("app_res_version", Manager.GameSetting.GetString("Client", string.Empty));

        Manager.setExtData(JsonMapper.ToJson(param));

    }

    void playMovie()
    {
        hideAll();
        goBg.SetActive(true);
        selectBtn.SetActive(true);
    }

    void movieImage(GameObject go, int count, Vector3 from)
    {
        go.SetActive(true);

        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(go);
        tp.style = UITweener.Style.Once;
        tp.duration = 0.25f;
        tp.from = from;
        // The tweens start one after another: slot 0 waits 0.125 s and each later slot 0.25 s
        // more, so slot 4 starts at 1.125 s.
        tp.delay = 0.125f + (count) * 0.25f;
        tp.to = fromList[count];
        tp.ResetToBeginning();
        tp.PlayForward();
        // The last slot also scales up from zero, and when it finishes it plays every eye
        // animation and calls showRing.
        if (count == 4)
        {
            TweenScale scale = MovieUtils.getComponent<TweenScale>(go);
            scale.ignoreTimeScale = true;
            scale.duration = 0.25f;
            scale.from = new Vector3(0f, 0f);
            scale.delay = tp.delay;
            scale.to = new Vector2(1f, 1f);
            scale.ResetToBeginning();
            scale.PlayForward();

            tp.onFinished.Clear();
            EventDelegate.Add(tp.onFinished, () =>
            {
                for (int i = 0; i < eyeList.Length; i++)
                {
                    eyeList[i].Play();
                }
                showRing();
                return;
            }, true);
        }
    }

    void showRing()
    {
    }

    void hideAll()
    {
        int count = movieList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject go = (GameObject)movieList[i];
            go.SetActive(false);
        }
    }

    private void onClick(GameObject go)
    {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

        if (go == goBtn.gameObject)
        {
            // selected is true only after showServerInfo has parsed an address for a server open
            // to this player. CancelInvoke drops every pending invoke, delayConnect included,
            // before delayShow re-enables go after 5 s. The report button stays off.
            if (selected)
            {
                JsonData sendInfo = new JsonData();
                sendInfo["uid"] = Manager.loginMsg.userName;
                Socket.Send(CMD.Role_getUid, sendInfo);
                goBtn.isEnabled = false;
                reportBtn.isEnabled = false;
                CancelInvoke();
                Invoke("delayShow", 5);

                Manager.SendLogin();
            }
            else
            {
                // Codes "3" and "4" show the server's tips or a default text for each code;
                // anything else, including an unparsable address, shows the address error.
                if (nowInfo.open == "3")
                {
                    Tip.show(string.IsNullOrEmpty(nowInfo.tips)?"[ff0000]服务器维护中...[-]":nowInfo.tips, 20);
                }
                else if (nowInfo.open == "4")
                {
                    Tip.show(string.IsNullOrEmpty(nowInfo.tips)?"[ff0000]服务器审核中...[-]":nowInfo.tips, 20);
                }
                else
                {
                    Tip.show("[ff0000]您选的服务器IP存在错误[-]", 20);
                }
            }
        }
        else if (go == selectBtn)
        {
            serverList.show();
            gameObject.SetActive(false);
        }
        else if (go == testBtn)
        {
			playMovie();
        }
    }

    void delayShow()
    {
        goBtn.isEnabled = true;
    }

    public void showServerInfo(ServerInfo defaultInfo)
    {
        nowInfo = defaultInfo;

        // The zone fields are set before any check, so the role report sees them even when
        // selection fails.
        Data.role.zone_id = defaultInfo.id;
        Data.role.zone_name = defaultInfo.title;

        gameObject.SetActive(true);
        serverList.gameObject.SetActive(false);

        // The server string must be host:port; "h:8000" gives GameIP "h" and port 8000. Fewer than
        // two parts leave selected false and stop here.
        string[] ipInfo = StringUtil.Split(defaultInfo.server, ":");
        if (ipInfo.Length < 2)
        {
            selected = false;
            Tip.show("[ff0000]您选的服务器IP存在错误" + defaultInfo.server + "[-]", 20);
            return;
        }

        selected = true;
        Data.role.server_name = defaultInfo.title; 
        goBtn.isEnabled = false;
        reportBtn.isEnabled = false;

        // Code "3" is blocked for everyone and "4" for non-VIP players. go is re-enabled there so
        // a click can show the tip; otherwise both buttons stay off until delayConnect succeeds.
        if (defaultInfo.open == "3" || (defaultInfo.open == "4" && !GlobalTools.VIP))
        {
            selected = false;
            goBtn.isEnabled = true;
        }
        else
        {
            GlobalTools.GameIP = ipInfo[0];
            // Convert.ToInt32 throws on a non-numeric port.
            GlobalTools.GamePort = Convert.ToInt32(ipInfo[1]);

            Invoke("delayConnect", 0.5f);
        }

        areaNumTxt.text = defaultInfo.@short;
        areaNameTxt.text = "[FFE818]" + defaultInfo.title + "[-]" + ServerInfo.getStatusStr(defaultInfo.status, defaultInfo.open,defaultInfo.date);
        stateSp.spriteName = ServerInfo.getStatusIconStr(defaultInfo.status,defaultInfo.open);

    }

    int noticeDay;
    private void delayConnect()
    {
        ConnectSocket(boo =>
        {
            if (boo)
            {
                goBtn.isEnabled = true;
                reportBtn.isEnabled = true;

                #region 公告判断 一天一次
                // Notices are requested when no day is stored or the stored day of the month
                // differs from today's, and today's day is saved first.
                if (!ES2.Exists("UserInfo.txt?tag=serverid"))
                {
                    ES2.Save(DateTime.Now.Day, "UserInfo.txt?tag=serverid");
                    Socket.Send(CMD.Notice_getinfo);
                }
                else
                {
                    noticeDay = ES2.Load<int>("UserInfo.txt?tag=serverid");
                    if (noticeDay != DateTime.Now.Day)
                    {
                        ES2.Save(DateTime.Now.Day, "UserInfo.txt?tag=serverid");
                        Socket.Send(CMD.Notice_getinfo);
                    }
                }
                #endregion
                Socket.Send(CMD.Role_version);
                CancelInvoke("delayConnect");

            }
            else
            {
                Tip.show("[ff0000]连接服务器失败，请联系游戏管理员[-]", 20);
            }
        });
    }

    void checkSend()
    {
    }

}
