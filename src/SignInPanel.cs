/*
 * Runs the 25-day check-in board. Awake builds the 25 cells once, and show fills them from the
 * current round's gift_sign_in rows. The sign button plays the avatar's jump and sends Sign_start
 * 3 seconds later. onSign takes the reply into Data.signIn, marks that day's cell and opens the
 * detail panel for its gift. While the board is enabled it listens for Sign_start and keeps a
 * running game guide hidden, showing the guide again on disable.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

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

    /// <summary>
    /// itemList holds the cells in day order (day i is index i-1). roundList holds the round's rows
    /// sorted by count and is built on the first show only.
    /// </summary>
    private ArrayList itemList;
    private ArrayList roundList;

    public void Awake()
    {
        UIEventListener.Get(returnBtn).onClick = onClick;
        UIEventListener.Get(signBtn.gameObject).onClick = onClick;

        itemList = new ArrayList();
        // The grid is emptied first so it holds only the 25 clones, matching itemList one to one.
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
        // This runs each frame, so the guide stays hidden for as long as the board is enabled.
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
        // Only a reply for today's position sets signin, which keeps the sign button disabled on
        // the next show.
        if ((int)msg["data"]["pos"] == Data.signIn.count)//当前天

        {
            Data.role.signin = 1;
        }
        Data.signIn.initData(msg["data"]);//初始化签到数据
        // init rebuilds list from days, so the reply's pos is marked after it.
        Data.signIn.init();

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
        // pos is 1-based; for example, pos 3 changes itemList[2].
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
        avatar.show(Data.role.mod);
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
                roundcount = info.round > roundcount ? info.round : roundcount;//计算打卡轮数
                if (info.round == Data.signIn.round)//当前轮数
                {
                    roundList.Add(info);
                }
            }
            // No row matched the player's round, so the highest round's rows are used; for
            // example, round 4 against a table whose rows stop at 3 takes round 3.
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
            // The table's rows come in Hashtable order; day i goes to cell i.
            roundList.Sort(System.Collections.Generic.Comparer<gift_sign_in>.Create((a, b) => a.count - b.count));
        }

        // Any count of rows but 25 leaves the cells unfilled.
        if (roundList.Count != 25)
        {
            print("打卡配置错误！！");
            return;
        }
        for (int i = 1; i <= 25; i++)
        {
            SignInItem item = (SignInItem)itemList[i - 1];
            // Only days 2, 7, 12, 17 and 22 show a day sprite, named like "7d".
            if (i == 2 || i == 7 || i == 12 || i == 17 || i == 22)//可补签的打卡内容
            {
                item.day.gameObject.SetActive(true);
                item.day.spriteName = i + "d";
            }
            gift_sign_in info = (gift_sign_in)roundList[i - 1];
            item.show(info, i);
        }
        tipTxt.gameObject.SetActive(Data.signIn.count == 25);
    }

    private void showJumpStone()
    {
        // The send waits 3 seconds so the 0.8 second jump and the reaction play first; disabling
        // the button stops a second send being queued.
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
