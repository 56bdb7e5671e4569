using System;
using System.Collections;
using UnityEngine;
using LitJson;


public class SignInItem : BaseMonoBehaviour
{
    public UISprite box;
    public UISprite icon;
    public UISprite day;
    public GameObject today;
    public UILabel countTxt;
    public GameObject gou;
    public GameObject bu;
    public UISprite heroBg;

    public gift_sign_in signInfo;

    public void Awake()
    {
        UIEventListener.Get(box.gameObject).onClick = onClick;
        UIEventListener.Get(box.gameObject).onPress = onPress;
    }

    private void onPress(GameObject go, bool state)
    {
        if (state)
        {
            ItemInfo info = ResInfo.str2item(signInfo.base_res);
            string str = ItemConstants.getColorNameByQuality(info) + "\n" + info.baseInfo.desc;
            UITooltip.Show(str);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (bu.activeSelf)
        {
            //补签
            gift_sign_add gsa = (gift_sign_add)Cache.SignAddList[Data.signIn.add + 1];
            ResInfo ri = ResInfo.str2info(gsa.req);
            DiamondsDialog.show("提示", "您确定要花费" + ri.num + "彩钻(优先消耗钻石)补打卡吗?",
                Data.checkDiamondsTip(DiamondsTip.SignIn), DialogBack);

        }
    }

    private void DialogBack(bool yes, bool check)
    {
        if (yes)
        {
            JsonData sign = new JsonData();
            // A make-up sends the day number of this cell, while the normal check-in in
            // SignInPanel.sendSign sends "0" for the current day.
            sign["point"] = signInfo.count;
            Socket.Send(CMD.Sign_start, sign);
            if (check)
            {
                Data.addDiamondsTip(DiamondsTip.SignIn);
            }

        }
    }

    public void show(gift_sign_in info, int count)
    {
        signInfo = info;
        ItemInfo item = ResInfo.str2item(info.base_res);
        box.spriteName = ItemConstants.getBoxNameByQuality(item.baseInfo.appraise);
        Res.showItemIcon(icon, item, true);
        countTxt.text = "x" + item.num;

        gou.SetActive(Data.signIn.getSignState(count));
        // Only past days get the make-up marker. Later days keep whatever bu state the prefab or
        // an earlier call left them in.
        if (count < Data.signIn.count)
        {
            bu.SetActive(!Data.signIn.getSignState(count));
        }
        // Data.signIn.count is the current day, so only one cell shows the today marker.
        today.SetActive(count == Data.signIn.count);
        heroBg.spriteName = "iconColor" + item.baseInfo.appraise;
    }

    public void showChange(int count)
    {
        gou.SetActive(Data.signIn.getSignState(count));
        if (count < Data.signIn.count)
        {
            bu.SetActive(!Data.signIn.getSignState(count));
        }
    }
}

public class SignInPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;//返回按钮
    public GameObject bg;
    public UILabel tipTxt;
    public SignInItem signInObj;
    public UIGrid grid;
    public UIButton signBtn;
    public MovieAvatar avatar;
    public SignInDetailPanel panel;

    private ArrayList itemList;
    private ArrayList roundList;

    public void Awake()
    {
        UIEventListener.Get(returnBtn).onClick = onClick;
        UIEventListener.Get(signBtn.gameObject).onClick = onClick;

        itemList = new ArrayList();
        TransformUtils.removeAllChilds(grid.gameObject, false);
        for (int i = 0; i < 25; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, signInObj.gameObject);
            itemList.Add(go.GetComponent<SignInItem>());
        }
        grid.Reposition();
        panel.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Sign_start, onSign);
        }
        bg.SetActive(true);
    }
    public void Update()
    {
        // The guide overlay is hidden every frame while this panel is open, because the guide may
        // re-show itself. OnDisable turns it back on if the guide is still running.
        if (main.gameGuide.isGuide && main.gameGuide.gameObject.activeSelf)
        {
            main.gameGuide.gameObject.SetActive(false);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Sign_start, onSign);
        }
        if (main.gameGuide.isGuide)
        {
            main.gameGuide.gameObject.SetActive(true);
        }
    }

    private void onSign(JsonData msg)
    {
        // When the server echoes the current day, the role is marked as checked in for today. This
        // keeps signBtn disabled the next time show runs.
        if ((int)msg["data"]["pos"] == Data.signIn.count)//当前天

        {
            Data.role.signin = 1;
        }
        Data.signIn.initData(msg["data"]);//初始化签到数据
        Data.signIn.init();

        // The sign list is keyed by the day number as a string, so the JSON value is turned into a
        // string key.
        Data.signIn.list[msg["data"]["pos"] + string.Empty] = 1;//签到后设置为已领取

        for (int i = 0; i < roundList.Count; i++)
        {
            gift_sign_in info = (gift_sign_in)roundList[i];
            if (info.count == (int)msg["data"]["pos"])
            {
                panel.show(info);//展示打卡详细界面
                bg.SetActive(false);
            }
        }
        // Days run 1..25 and itemList is zero-based, so day pos sits at index pos - 1.
        SignInItem item = (SignInItem)itemList[(int)msg["data"]["pos"] - 1];
        item.showChange((int)msg["data"]["pos"]);
    }

    public void Start()
    {

    }


    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == signBtn.gameObject)//打卡
        {
            showJumpStone();
        }
        else//返回
        {
            main.hideSignIn();
        }
    }

    public void show()
    {
        signBtn.isEnabled = Data.role.signin == 0;
        gameObject.SetActive(true);
        avatar.show(Data.role.icon);
        avatar.changeDirect = BaseAvatar.Direct.Right;
        avatar.changeState = BaseAvatar.Action.stand;

        //打卡天数
        if (roundList == null)
        {//没有获取当前累计天数
            roundList = new ArrayList();
            Hashtable signList = Cache.SignInList;
            int roundcount = 0;
            foreach (DictionaryEntry item in signList)
            {
                gift_sign_in info = (gift_sign_in)item.Value;
                // Tracks the highest round in the table. It is used below when the player's round
                // has no rows.
                roundcount = info.round > roundcount ? info.round : roundcount;//计算打卡轮数
                if (info.round == Data.signIn.round)//当前轮数
                {
                    roundList.Add(info);
                }
            }
            // No rows for the current round means every round is done, so the calendar falls back
            // to the last round's rows.
            if (roundList.Count == 0)
            {
                foreach (DictionaryEntry item in signList)
                {
                    gift_sign_in info = (gift_sign_in)item.Value;
                    if (info.round == roundcount)
                    {//如果没有取到则代表全部打卡完毕，取尾部表数据
                        roundList.Add(info);//打卡内容
                    }
                }
            }
        }

        // The grid is built with exactly 25 cells in Awake. Any other row count leaves the cells
        // unfilled rather than indexing past the list.
        if (roundList.Count != 25)
        {
            print("打卡配置错误！！");
            return;
        }
        for (int i = 1; i <= 25; i++)
        {
            SignInItem item = (SignInItem)itemList[i - 1];
            // These five days carry a day badge. The sprite name is the day number plus "d", for
            // example "7d".
            if (i == 2 || i == 7 || i == 12 || i == 17 || i == 22)//可补签的打卡内容
            {
                item.day.gameObject.SetActive(true);
                item.day.spriteName = i + "d";
            }
            gift_sign_in info = (gift_sign_in)roundList[i - 1];
            item.show(info, i);
        }
        // The tip only appears on the last day of the 25-day cycle.
        tipTxt.gameObject.SetActive(Data.signIn.count == 25);
    }

    private void showJumpStone()
    {
        // The request goes out 3 seconds later so the jump and fall animation plays first. The
        // button is disabled right away so a second tap cannot queue another send.
        Invoke("sendSign", 3);
        signBtn.isEnabled = false;
        avatar.showMoveFallDown(0, true, -330, () =>
        {
            avatar.showEmotion(BaseAvatar.Face.Questionmark);
            avatar.lookLeftAndRight();
        });
    }

    private void sendSign()
    {
        JsonData sign = new JsonData();
        sign["point"] = "0";
        Socket.Send(CMD.Sign_start, sign);
    }
}
public class TalkPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;//图片角色
    public UILabel talkTxt;//聊天内容
    public UIButton okBtn;//聊天
    public GameObject black;
    public HeroBox hero;
    public UILabel nameTxt;//头像名
    public UILabel btnTxt;//按钮文字

    private string[] _info;
    private int count;
    private Action callback;

    public void Awake()
    {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        okBtn.gameObject.SetActive(false);
        talkTxt.supportEncoding = true;

        UIEventListener.Get(black).onClick = onClick;
    }

    public void OnDisable()
    {
        // Each open and close of the talk panel advances the mystery guide by one step. Enabling
        // and disabling must stay paired or the guide step count drifts.
        if (Data.mystery.isGuide)
        {
            main.gameGuide.unbind(okBtn.gameObject);
            main.gameGuide.showGuide(++Data.mystery.nowGuide);
        }
    }

    public void OnEnable()
    {
        if (Data.mystery.isGuide)
        {
            // Guide text id 17007 points at the OK button.
            ArrayList ids = new ArrayList() { 17007 };
            main.gameGuide.bind(okBtn.gameObject, ids, Vector2.zero, GuideManager.Dir.UP, true);
            main.gameGuide.showGuide(++Data.mystery.nowGuide);
        }
    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (okBtn.gameObject == go)
        {
            // count is the index of the next line. Once every line has been shown, a click ends
            // the dialogue.
            if (count < _info.Length)
            {
                showTalk();
            }
            else
            {
                if (callback != null)
                {
                    callback();
                    // The callback is cleared before the panel hides, so it runs at most once per
                    // show.
                    callback = null;
                }
                main.hideTalkPanel();
            }
        }
    }

    private void changeSpeed()
    {

    }

    public void show(string showStr, string modelLeft, string model, Action back)
    {
        callback = back;
        gameObject.SetActive(true);
        // Lines are separated by "|". Each line is "name#icon#text" with an optional fourth
        // "#button label"; "确定" is used when the label is missing.
        _info = StringUtil.Split(showStr, "|");
        okBtn.gameObject.SetActive(true);
        count = 0;
        // OK stays disabled until avatarPanel finishes and calls showTalk, which enables it and
        // shows the first line.
        okBtn.isEnabled = false;
        avatarPanel.show(true, modelLeft, model, false, showTalk);
        talkTxt.text = string.Empty;
        nameTxt.text = string.Empty;
        hero.hide();
    }

    private void showTalk()
    {
        okBtn.isEnabled = true;
        if (count >= _info.Length)
        {
            return;
        }
        string str = _info[count];
        count++;

        // Empty lines, for example from a trailing "|", are skipped by moving straight on to the
        // next one.
        if (string.IsNullOrEmpty(str)) { showTalk(); return; }
        string[] strs = StringUtil.Split(str, "#");
        // A speaker of "role" stands for the player: the role name, the master hero's model and
        // its quality are used. Any other speaker uses quality 2 and the icon given in the line.
        bool isRole = strs[0] == "role";
        string name = isRole ? Data.role.role_name : strs[0];
        string icon = isRole ? Data.hero.master.mod + string.Empty : strs[1];
        string talkStr = strs[2];
        string btn = strs.Length > 3 ? strs[3] : "确定";
        nameTxt.text = HeroConstants.getHeroName(name, isRole ? Data.hero.master.quality : 2);
        talkTxt.text = talkStr;
        hero.show(icon, isRole ? Data.hero.master.quality : 2, true);
        btnTxt.text = btn;
        if (isRole)
        {
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatarRight.hideEmotion();
        }
        else
        {
            avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatar1.hideEmotion();
        }
    }
}
public class TopBar : MonoBehaviour
{
    
}
