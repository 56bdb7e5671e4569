/*
 * Runs the witch activity screen. On enable it registers socket callbacks and requests info, and
 * each info reply is stored in Data.activity and redrawn by show. Fight and pillage replies keep
 * their rewards in fightBackInfo, set needShowAward and request info again, so the award panel
 * opens after the refreshed state is drawn. Buy replies update counts and, from a card's tag,
 * resend the blocked action. A repeating reduceTime updates the countdown, and OnDisable removes
 * the callbacks and stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class MagicGirlPanel : BaseMonoBehaviour
{
    public UITexture girl;
    public Transform word;
    public Transform res;
    public Transform exchangReq;
    public Transform have;
    public GameObject addNumBtn1;
    public GameObject addNumBtn2;
    public GameObject addNumBtn3;
    public GameObject exchangeBtn;
    public GameObject closeBtn;
    public ItemBox exchangeRes;
    public UILabel endTimeTxt;
    public UILabel bottomTxt1;
    public UILabel bottomTxt2;
    public UILabel bottomTxt3;
    public UILabel titleTxt;
    public UILabel tiptxt;
    public MagicGirlItem magicGirlItem1;
    public MagicGirlItem magicGirlItem2;
    public MagicGirlItem magicGirlItem3;
    public GameObject endSign;
    public GameObject roundLight;
    public MagicGirlBuyPanel buyPanel;
    public MagicGirlAwardPanel awardPanel;
    public UILabel girlTxt1;
    public UILabel girlTxt2;
    public UILabel girlTxt3;

    /// <summary>
    /// Reward boxes found under res: resItem1 to 3 for res_1, 4 to 5 for res_2, 6 to 7 for res_3.
    /// show fills each box from the same index, so each reward string needs at least that many
    /// items.
    /// </summary>
    private List<ItemBox> resList1;
    private List<ItemBox> resList2;
    private List<ItemBox> resList3;

    /// <summary>
    /// Exchange requirement labels holding "/N"; checkWord reads N after skipping the '/'.
    /// </summary>
    private List<UILabel> reqList;
    /// <summary>
    /// Owned-count labels. checkWord adds a colour code in front, so callers must reset them to
    /// plain numbers before each checkWord call.
    /// </summary>
    private List<UILabel> haveList;
    /// <summary>
    /// Collectable character labels, filled from charsList keys "1" to "4".
    /// </summary>
    private List<UILabel> wordList;

    /// <summary>
    /// Battle result handed to the award panel. Entries of res are copied to resList as strings,
    /// and entries of item to itemList.
    /// </summary>
    public class FightBackInfo
    {
        public int level { get; set; }
        public int batch { get; set; }
        public int num { get; set; }
        public List<string> resList;
        public JsonData res { get; set; }
        public System.Collections.Hashtable itemList;
        public JsonData item { get; set; }
    }

    private FightBackInfo fightBackInfo;
    /// <summary>
    /// Set by the fire and pillage replies and cleared once show has opened the award panel.
    /// </summary>
    private bool needShowAward;

    /// <summary>
    /// Every child named below must exist under its parent, since each lookup's component is used
    /// directly.
    /// </summary>
    public void Awake()
    {
        UIEventListener.Get(addNumBtn1).onClick = onClick;
        UIEventListener.Get(addNumBtn2).onClick = onClick;
        UIEventListener.Get(addNumBtn3).onClick = onClick;
        UIEventListener.Get(exchangeBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    
        resList1 = new List<ItemBox>();
        resList2 = new List<ItemBox>();
        resList3 = new List<ItemBox>();

        reqList = new List<UILabel>();
        wordList = new List<UILabel>();
        haveList = new List<UILabel>();
        //奖励列表
        for (int i = 1; i <= 3; ++i)
        {
            ItemBox temp = res.Find("resItem" + i).GetComponent<ItemBox>();
            resList1.Add(temp);
        }
        for (int i = 4; i <= 5; ++i)
        {
            ItemBox temp = res.Find("resItem" + i).GetComponent<ItemBox>();
            resList2.Add(temp);
        }
        for (int i = 6; i <= 7; ++i)
        {
            ItemBox temp = res.Find("resItem" + i).GetComponent<ItemBox>();
            resList3.Add(temp);
        }
        
        //兑换需求
        for(int i = 1; i <= 4; i++)
        {
            UILabel temp = exchangReq.Find("reqTxt" + i).GetComponent<UILabel>();
            reqList.Add(temp);
        }
        for (int i = 1; i <= 4; i++)
        {
            UILabel temp = have.Find("haveTxt" + i).GetComponent<UILabel>();
            haveList.Add(temp);
        }
        for (int i = 1; i <= 4; i++)
        {
            UILabel temp = word.Find("wordTxt" + i).GetComponent<UILabel>();
            wordList.Add(temp);
        }
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == addNumBtn1)
        {
            // The current purchase count and kind are handed to the buy panel.
            int buyNum = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
            buyPanel.show(buyNum, 1);
        }
        else if (go == addNumBtn2)
        {
            int buyNum = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["2"].ToString());
            buyPanel.show(buyNum, 2);
        }
        else if (go == addNumBtn3)
        {
            int buyNum = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["3"].ToString());
            buyPanel.show(buyNum, 3);
        }
        else if (go == exchangeBtn)
        {
            // Exchange takes no parameters; its reply goes to onExchange.
            Socket.Send(CMD.ActMagicalGirl_exchange, null, null);
        }
        else if (go == closeBtn)
        {
            main.hideMagicGirlPanel();
            main.showIndexPanel();
        }
    }

    public void OnEnable()
    {
        // Only when Socket is present are callbacks added and the info request sent.
        if (Socket)
        {
            Socket.addCallBack(CMD.ActMagicalGirl_getinfo, onInfo);
            Socket.addCallBack(CMD.ActMagicalGirl_fire, onFire);
            Socket.addCallBack(CMD.ActMagicalGirl_pillage, onPillage);
            Socket.addCallBack(CMD.ActMagicalGirl_exchange, onExchange);
            Socket.addCallBack(CMD.ActMagicalGirl_buy, onBuy);
            Socket.Send(CMD.ActMagicalGirl_getinfo, null, null);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActMagicalGirl_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActMagicalGirl_fire, onFire);
            Socket.removeCallBack(CMD.ActMagicalGirl_pillage, onPillage);
            Socket.removeCallBack(CMD.ActMagicalGirl_exchange, onExchange);
            Socket.removeCallBack(CMD.ActMagicalGirl_buy, onBuy);
        }
        // Sits outside the Socket check, so the countdown always stops on disable.
        CancelInvoke("reduceTime");
    }

    private void onInfo(JsonData msg)
    {
        Data.activity.initActMagicGirl(msg["data"]);
        show();
    }

    private void onFire(JsonData msg)
    {
        // Only a successful challenge is recorded; on failure nothing changes and no refresh is
        // requested.
        int succ = (int)msg["data"]["succ"];
        if (succ == 1)
        {
            initFightBackInfo(msg["data"]);
            // Challenges count as batch 0; pillage replies carry their own batch.
            fightBackInfo.batch = 0;
            needShowAward = true;
            Socket.Send(CMD.ActMagicalGirl_getinfo, null, null);
        }
    }

    private void onPillage(JsonData msg)
    {
        initFightBackInfo(msg["data"]);
        fightBackInfo.batch = (int)msg["data"]["batch"];
        needShowAward = true;
        Socket.Send(CMD.ActMagicalGirl_getinfo, null, null);
    }

    private void onExchange(JsonData msg)
    {
        System.Collections.Hashtable items = new System.Collections.Hashtable();
        // Copies the reply's items into a new table that replaces itemsList. The labels are then
        // reset to plain counts, with 0 for missing keys, before checkWord recolours them.
        foreach (System.Collections.DictionaryEntry entry in (System.Collections.IDictionary)msg["data"]["items"]) 
        {
            items.Add(entry.Key, entry.Value);
        }
        Data.activity.actMagicGirl.itemsList = items;
   
        for (int i = 0; i < haveList.Count; i++)
        {
            if (Data.activity.actMagicGirl.itemsList.ContainsKey((i + 1).ToString()))
            {
                haveList[i].text = Data.activity.actMagicGirl.itemsList[(i + 1).ToString()].ToString();
            }
            else
            {
                haveList[i].text = "0";
            }
        }
        checkWord();
    }

    private void onBuy(JsonData msg)
    {
        // Only attempt purchases (level 1) also update remaining attempts; for books only the
        // purchase count is stored here.
        if ((int)msg["data"]["level"] == 1)
        {
             Data.activity.actMagicGirl.num = (int)msg["data"]["num"];
        }

        // Stores the new purchase count under its level key; showBottom then disables an add
        // button that has reached 100.
        Data.activity.actMagicGirl.buyList[msg["data"]["level"].ToString()] = (int)msg["data"]["buy"];

        showBottom();

        string from = msg["data"]["from"].ToString();
        // An empty tag, as on the first buy of a combined purchase, resends nothing.
        if (!string.IsNullOrEmpty(from))
        {
            // The tag is "action:level": 1 resends a challenge, 2 a single pillage, 3 a batch
            // pillage, mirroring MagicGirlItem.onClick.
            string[] arr = from.Split(':');
            if (arr[0] == "1")
            {
                JsonData param = new JsonData();
                param["level"] = System.Convert.ToInt32(arr[1]);
                Socket.Send(CMD.ActMagicalGirl_fire, param, null);
            }
            else if (arr[0] == "2")
            {
                JsonData param = new JsonData();
                param["level"] = System.Convert.ToInt32(arr[1]);
                param["batch"] = 0;
                Socket.Send(CMD.ActMagicalGirl_pillage, param, null);
            }
            else if (arr[0] == "3")
            {
                JsonData param = new JsonData();
                param["level"] = System.Convert.ToInt32(arr[1]);
                param["batch"] = 1;
                Socket.Send(CMD.ActMagicalGirl_pillage, param, null);
            }
        }
    }

    private void show()
    {
        // Types 1 to 5 set a title; any other type keeps the previous text.
        switch (Data.activity.actMagicGirl.type)
        {
            case 1:
                titleTxt.text = "金币魔女";
                break;
            case 2:
                titleTxt.text = "神石魔女";
                break;
            case 3:
                titleTxt.text = "美食魔女";
                break;
            case 4:
                titleTxt.text = "契约魔女";
                break;
            case 5:
                titleTxt.text = "节日魔女";
                break;
            default:
                break;
        }
        setting_info addNum = (setting_info)Cache.SettingInfo["act_mgirl_add_num"];
        tiptxt.text = "挑战失败不扣除次数或道具, 活动期间每天增加" + addNum.value + "挑战次数";

        //需求
        if (!string.IsNullOrEmpty(Data.activity.actMagicGirl.exchange_req))
        {
            // exchange_req holds ';'-separated "key:count" pairs. Each count is shown as "/count"
            // in order, so at most four pairs fit the four labels.
            string[] reqArr1 = Data.activity.actMagicGirl.exchange_req.Split(';');
            for (int i = 0; i < reqArr1.Length; i++)
            {
                string[] reqArr2 = reqArr1[i].Split(':');
                reqList[i].text = "/" + reqArr2[1];
            }
        }

        //已拥有
        for (int i = 0; i < haveList.Count; i++)
        {
            if (Data.activity.actMagicGirl.itemsList.ContainsKey((i + 1).ToString()))
            {
                haveList[i].text = Data.activity.actMagicGirl.itemsList[(i + 1).ToString()].ToString();
            }
            else
            {
                haveList[i].text = "0";
            }
            // charsList must hold keys "1" to "4", since each is read without a check.
            wordList[i].text = Data.activity.actMagicGirl.charsList[(i + 1).ToString()].ToString();
        }

        // girlTxt1 names characters 1 and 2, girlTxt2 character 3, girlTxt3 character 4.
        girlTxt1.text = string.Format("{0}{1}{2}{3}{4}", "概率掉落【", wordList[0].text, "/", wordList[1].text, "】字");
        girlTxt2.text = string.Format("{0}{1}{2}", "概率掉落【", wordList[2].text, "】字");
        girlTxt3.text = string.Format("{0}{1}{2}", "概率掉落【", wordList[3].text, "】字");

        checkWord();

        //兑换奖励
        exchangeRes.show(ResInfo.str2item(Data.activity.actMagicGirl.exchange_res), true);

        //3中情况奖励
        List<ItemInfo> arr1 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_1);
        List<ItemInfo> arr2 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_2);
        List<ItemInfo> arr3 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_3);
        for (int i = 0; i < resList1.Count; i++)
        {
            resList1[i].show(arr1[i], true);
        }
        for (int i = 0; i < resList2.Count; i++)
        {
            resList2[i].show(arr2[i], true);
        }
        for (int i = 0; i < resList3.Count; i++)
        {
            resList3[i].show(arr3[i], true);
        }
        // A card allows pillage when its level is in girlsList.
        magicGirlItem1.show(1, Data.activity.actMagicGirl.npc_1, checkPillage(1));
        magicGirlItem2.show(2, Data.activity.actMagicGirl.npc_2, checkPillage(2));
        magicGirlItem3.show(3, Data.activity.actMagicGirl.npc_3, checkPillage(3));

        showBottom();

        // Cancelling first keeps repeated info replies from stacking timers. The direct call fills
        // the text at once, before the first repeat one second later.
        CancelInvoke("reduceTime");
        reduceTime();
        InvokeRepeating("reduceTime", 1.0f, 1.0f);

        // The award opens only after the refresh it waited for, and is then cleared so later info
        // replies skip it.
        if (needShowAward)
        {
            awardPanel.show(fightBackInfo);
            needShowAward = false;
        }
    }

    private void showBottom()
    {
        bottomTxt1.text = "今日剩余次数: " + Data.activity.actMagicGirl.num;
        bottomTxt2.text = "资深挑战书: " + Data.bag.getItemCount("magical_girl_book_2");
        bottomTxt3.text = "传说挑战书: " + Data.bag.getItemCount("magical_girl_book_3");
        // Each add button is disabled at exactly 100 purchases; nothing here enables it again.
        if (System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString()) == 100)
        {
            addNumBtn1.GetComponent<UIButton>().isEnabled = false;
        }
        if (System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["2"].ToString()) == 100)
        {
            addNumBtn2.GetComponent<UIButton>().isEnabled = false;
        }
        if (System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["3"].ToString()) == 100)
        {
            addNumBtn3.GetComponent<UIButton>().isEnabled = false;
        }
    }

    //检查是否可扫荡
    private bool checkPillage(int level)
    {
        foreach (int i in Data.activity.actMagicGirl.girlsList)
        {
            if (level == i)
            {
                return true;
            }
        }
        return false;
    }

    //检查字是否字够
    private void checkWord()
    {
        // Counts how many of the four characters meet their requirement. Example: owned "3",
        // requirement "/5" gives 3 < 5, so the label turns red. The exchange button and light turn
        // on only when all four are met.
        int num = 0;
        for (int i = 0; i < 4; i++)
        {
            if (System.Convert.ToInt32(haveList[i].text) >= System.Convert.ToInt32(reqList[i].text.Substring(1)))
            {
                haveList[i].text = "[00FF00]" + haveList[i].text;
                num++;
            }
            else
            {
                haveList[i].text = "[FF0000]" + haveList[i].text;
            }
        }
        if (num == 4)
        {
            exchangeBtn.GetComponent<UIButton>().isEnabled = true;
            roundLight.SetActive(true);
        }
        else
        {
            exchangeBtn.GetComponent<UIButton>().isEnabled = false;
            roundLight.SetActive(false);
        }
    }

    private void reduceTime()
    {
        // At end_time exactly, the first branch wins and shows a time of 0.
        if (Data.activity.actMagicGirl.start_time <= Data.role.local_time && Data.role.local_time <= Data.activity.actMagicGirl.end_time)
        {
            int time = Data.activity.actMagicGirl.end_time - Data.role.local_time;
            // With 86400 seconds or fewer left, the countdown is shown in red.
            if (time <= 86400)
            {
                endTimeTxt.text = "活动结束倒计时：[FF0000]" + StringUtil.timeFormat(time, true, true) + "[-]\n每次挑战小概率获得字, 活动结束后本次集字清空";
            }
            else
            {
                endTimeTxt.text = "活动结束倒计时：" + StringUtil.timeFormat(time, true, true) + "\n每次挑战小概率获得字, 活动结束后本次集字清空";
            }
        }
        else if (Data.activity.actMagicGirl.end_time <= Data.role.local_time && Data.role.local_time <= Data.activity.actMagicGirl.close_time)
        {
            int time = Data.activity.actMagicGirl.close_time - Data.role.local_time;
            endTimeTxt.text = "活动兑换结束倒计时：" + StringUtil.timeFormat(time, true, true) + "\n每次挑战小概率获得字, 活动结束后本次集字清空";
            endSign.SetActive(true);
        }
        else
        {
            // Reached after close_time and also before start_time. It clears mgirl_type, hides the
            // index gift button, repositions its grid and stops the timer.
            endTimeTxt.text = "活动已结束：00:00:00\n每次挑战小概率获得字, 活动结束后本次集字清空";
            endSign.SetActive(true);
            Data.role.mgirl_type = 0;
            main.indexPanel.giftBtn11.SetActive(false);
            main.indexPanel.giftGrid.Reposition();
            CancelInvoke("reduceTime");
        }
    }
    
    //初始化战斗返回信息
    private void initFightBackInfo(JsonData msg)
    {
        // One object is reused for every fight. Each field is overwritten, and batch is set by the
        // caller afterwards.
        if (fightBackInfo == null)
        {
            fightBackInfo = new FightBackInfo();
        }
        fightBackInfo.level = (int)msg["level"];
        fightBackInfo.num = (int)msg["num"];
        fightBackInfo.res = msg["res"];
        fightBackInfo.resList = new List<string>();
        for (int i = 0; i < fightBackInfo.res.Count; i++)
        {
            fightBackInfo.resList.Add(fightBackInfo.res[i].ToString());
        }

        fightBackInfo.item = msg["item"];
        fightBackInfo.itemList = new System.Collections.Hashtable();
        foreach (System.Collections.DictionaryEntry entry in (System.Collections.IDictionary)fightBackInfo.item)
        {
            fightBackInfo.itemList.Add(entry.Key, entry.Value);
        }
    }
}
