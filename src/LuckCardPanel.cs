/*
 * Drives the luck-card draw panel: wall of wishes, scrolling player log, four headcount reward
 * packages, paid draw button and the level-gated explore entry. OnEnable hooks five socket replies
 * and asks for getinfo, whose reply fills Data.activity.luckCard and runs show(). A draw arrives
 * as a notify message: it updates price, count and logs, shakes the ball, then after 0.7 s opens
 * cardPanel. The explore button and a search reply both request the shop, and onShop passes the
 * pending animation flags and search results to explorePanel. OnDisable drops the callbacks and
 * all pending Invoke timers.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuckCardPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject choseBtn;        //我想要
    public GameObject exploreBtn;      //幸运探索
    public GameObject package1;        //1/2
    public GameObject package2;        //1/4
    public GameObject package3;        //1/8
    public GameObject package4;        //1/16
    public UILabel package1Txt;
    public UILabel package2Txt;
    public UILabel package3Txt;
    public UILabel package4Txt;
    public UILabel ticketNumTxt;       //幸运卷数量
    public UILabel priceTxt;           //我想要价格
    public UILabel lastResTxt;         //至少获得什么
    public UILabel limitTxt;           //等级限制名称
    public UILabel downTipTxt;         //底部提示文字
    public UISprite progress;          //进度条
    public Transform itemGrid;         //许愿给
    public Transform logsGrid;         //玩家记录
    public GameObject Qiu;             //球
    public GameObject stars;           //粒子
    public GameObject endSign;         //剩余抽签次数
    public LuckCardCardPanel cardPanel; //抽签面板
    public LuckCardExplorePanel explorePanel; //探索面板

    /// <summary>
    /// Built in Awake from itemGrid's children in name order; index i shows wishList[i], so it
    /// needs at least as many entries as the wish list.
    /// </summary>
    List<LuckCardItem> itemList;       //壁纸集合
    /// <summary>
    /// Log labels from logsGrid; entries of Data.activity.luckCard.logsList beyond its count are
    /// not shown.
    /// </summary>
    List<UILabel> logsList;            //记录集合

    /// <summary>
    /// Last draw notification. showLogsUpdate and showCardPanel read it, and OnEnable uses it to
    /// resume a cut-short card display.
    /// </summary>
    LuckCardNotify _info;              //公告消息
    bool exploreAnim = false;          //探索完成后动画
    bool SearchAnim = false;           //探索抽取时动画
    /// <summary>
    /// searchType and reslist are filled by onSearch and read by onShop in the reply to the shop
    /// request onSearch sends.
    /// </summary>
    int searchType;                    //这次抽到哪块
    List<string> reslist;              //抽完后的物品列表
    setting_info act_luck_card_level;  //功能开启的等级
    public void Awake()
    {
        itemList = new List<LuckCardItem>();
        logsList = new List<UILabel>();

        //幸运壁纸集合
        for (int i = 0; i < itemGrid.childCount; i++)
        {
            // Each index from 1 to childCount needs a child named wishItem plus that number, or
            // Find returns null and GetComponent throws.
            LuckCardItem item = itemGrid.Find("wishItem" + (i + 1)).GetComponent<LuckCardItem>();
            itemList.Add(item);
            // Tapping a wish only plays the swing; ShakeAnim disables its collider until the swing
            // ends, so repeat taps are ignored meanwhile.
            UIEventListener.Get(item.gameObject).onClick = ShakeAnim;
        }

        //玩家记录集合
        for (int i = 0; i < logsGrid.childCount; i++)
        {
            UILabel txt = logsGrid.Find("tipTxt" + (i + 1)).GetComponent<UILabel>();
            logsList.Add(txt);
        }

        //设置随机球
        UIEventListener.Get(Qiu).onClick = (GameObject go) =>
        {
            ShakeAnim(Qiu);

            // Turning the particles off then on runs their OnDisable/OnEnable, restarting the
            // burst even when it is still playing.
            stars.SetActive(false);
            stars.SetActive(true);
        };
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(choseBtn).onClick = onClick;
        UIEventListener.Get(exploreBtn).onClick = onClick;

        // Packages use press rather than click so the tooltip stays up while held and hides on
        // release.
        UIEventListener.Get(package1).onPress = onPress;
        UIEventListener.Get(package2).onPress = onPress;
        UIEventListener.Get(package3).onPress = onPress;
        UIEventListener.Get(package4).onPress = onPress;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            main.hideLuckCardPanel();
            main.showIndexPanel();
        }
        else if (go == choseBtn)  //购买签
        {
            pay_info info = (pay_info)Cache.PayInfo[Data.activity.luckCard.pay_id];
            // The price goes in scaled by 100, with an order string of pay id, login channel and
            // server id joined by "|".
            Manager.pay(info.price * 100, info.name, info.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id, info.id + string.Empty, info);
        }
        //幸运探索
        else if (go == exploreBtn)
        {
            // The explore gate reads act_luck_card_level, taken here too, as a click may come
            // before the first getinfo reply.
            act_luck_card_level = (setting_info)Cache.SettingInfo["act_luck_card_level"];
            // The setting value is a string converted to int each time; a role below it gets the
            // red tip and no request.
            if (Data.role.level >= System.Convert.ToInt32(act_luck_card_level.value))
            {
                // Set before the shop request so onShop can tell this reply came from the explore
                // button; onShop clears it.
                exploreAnim = true;
                Socket.Send(CMD.LuckCard_shop, null, null);
            }
            else
            {
                Tip.show("[FF0000]等级未到幸运探索开放等级", 20);
            }
          
        }
    }
    void onPress(GameObject go, bool state)
    {
        // A press on any other object leaves the text empty, so the tooltip shows nothing.
        string newstr = string.Empty;
        if (go == package1)
        {
            // Bonus entries are keyed 1 to 4 in step with package1 to package4; the text shows the
            // headcount threshold and the reward amount parsed from res.
            act_luck_card_bonus info = (act_luck_card_bonus)Cache.ActLuckCardBonusList[1];
            ItemInfo item = ResInfo.str2item(info.res);
            newstr = string.Format("抽签人数到达{0}人,所有参与抽奖的玩家可以在每天24:00获得{1}彩钻奖励", info.num, item.num);
        }
        else if (go == package2)
        {
            act_luck_card_bonus info = (act_luck_card_bonus)Cache.ActLuckCardBonusList[2];
            ItemInfo item = ResInfo.str2item(info.res);
            newstr = string.Format("抽签人数到达{0}人,所有参与抽奖的玩家可以在每天24:00获得{1}彩钻奖励", info.num, item.num);
        }
        else if (go == package3)
        {
            act_luck_card_bonus info = (act_luck_card_bonus)Cache.ActLuckCardBonusList[3];
            ItemInfo item = ResInfo.str2item(info.res);
            newstr = string.Format("抽签人数到达{0}人,所有参与抽奖的玩家可以在每天24:00获得{1}彩钻奖励", info.num, item.num);
        }
        else if (go == package4)
        {
            act_luck_card_bonus info = (act_luck_card_bonus)Cache.ActLuckCardBonusList[4];
            ItemInfo item = ResInfo.str2item(info.res);
            newstr = string.Format("抽签人数到达{0}人,所有参与抽奖的玩家可以在每天24:00获得{1}彩钻奖励", info.num, item.num);
        }
        if (state)
        {
            UITooltip.Show(newstr);
        }
        else
        {
            UITooltip.Hide();
        }
    }
    public void OnEnable()
    {
        // Callbacks and the getinfo request depend on Socket; without it, show() never runs from
        // here.
        if (Socket)
        {
            Socket.addCallBack(CMD.LuckCard_getinfo, onGetInfo);
            Socket.addCallBack(CMD.LuckCard_wish, onWish);
            Socket.addCallBack(CMD.LuckCard_shop, onShop);
            Socket.addCallBack(CMD.LuckCard_search, onSearch);
            Socket.addCallBack(CMD.LuckCard_notify, onNotify);
            // Its reply reaches onGetInfo, which stores the data and then calls show().
            Socket.Send(CMD.LuckCard_getinfo, null, null);
        }
        // A draw whose card the panel's closing cut short (the button still disabled) shows it now.
        if (_info != null && !choseBtn.GetComponent<UIButton>().isEnabled)
        {
            Invoke("showCardPanel", 0.7f);
        }
    }
    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.LuckCard_getinfo, onGetInfo);
            Socket.removeCallBack(CMD.LuckCard_wish, onWish);
            Socket.removeCallBack(CMD.LuckCard_shop, onShop);
            Socket.removeCallBack(CMD.LuckCard_search, onSearch);
            Socket.removeCallBack(CMD.LuckCard_notify, onNotify);
        }
        // Cancels the log roll and the wind shake, whose InvokeRepeating calls would otherwise
        // keep firing after the panel is hidden, and a draw's pending card, shown again on enable.
        CancelInvoke();
    }
    void onGetInfo(LitJson.JsonData msg)
    {
        // Data must be stored before show(), which reads all of it from Data.activity.luckCard.
        Data.activity.initLuckCard(msg["data"]);
        show();
    }
    void onWish(LitJson.JsonData msg)
    {
        //返回祝福列表
        ActivityData.LuckCardWishInfo info = new ActivityData.LuckCardWishInfo();
        info.type = (int)msg["data"]["type"];
        info.text = msg["data"]["text"].ToString();
        info.role_name = Data.role.role_name;
        info.quality = Data.role.quality;
        // Inserting first and dropping the last keeps the list the same length, so it keeps
        // fitting itemList. With three wishes [A,B,C], a new D gives [D,A,B].
        Data.activity.luckCard.wishList.Insert(0, info);    //插入到第一位
        Data.activity.luckCard.wishList.RemoveAt(Data.activity.luckCard.wishList.Count - 1);  //移动后移除
        for (int i = 0; i < Data.activity.luckCard.wishList.Count; i++)
        {
            itemList[i].show(Data.activity.luckCard.wishList[i]);
        }
        // Closes the draw card's animation once the wish has been recorded.
        cardPanel.CloseMovie();
    }
    void onShop(LitJson.JsonData msg)
    {
        LuckCardShop info = LitJson.JsonMapper.ToObject<LuckCardShop>(msg["data"].ToJson());
        explorePanel.show(info, exploreAnim, SearchAnim, searchType, reslist);
        // Both flags are one-shot: any later shop reply, such as after a plain explore, shows no
        // animation unless a flag is set again.
        exploreAnim = false;
        SearchAnim = false;
    }
    void onSearch(LitJson.JsonData msg)
    {
        // The result is not shown directly. It is held until the shop reply, so explorePanel gets
        // fresh shop data and the search result together.
        SearchAnim = true;
        searchType = (int)msg["data"]["type"];
        reslist = new List<string>();
        for (int i = 0; i < msg["data"]["reslist"].Count; i++)
        {
            reslist.Add(msg["data"]["reslist"][i].ToString());
        }
        Socket.Send(CMD.LuckCard_shop, null, null);
    }

    void onNotify(LitJson.JsonData msg)  //抽取签
    {
        // Disabled until showCardPanel runs 0.7 s later, so no second purchase starts while this
        // draw's card is pending. OnEnable reads this state too.
        choseBtn.GetComponent<UIButton>().isEnabled = false;
        LuckCardNotify info = LitJson.JsonMapper.ToObject<LuckCardNotify>(msg["data"].ToJson());
        // Stored before showLogsUpdate, which builds its line from _info.
        _info = info;

        // A nonzero pay_id means another paid draw is available; its price and minimum reward
        // replace the current ones. Zero means all draws are used up, so the button is replaced by
        // endSign.
        if(info.pay_id != 0)
        { 
            Data.activity.luckCard.pay_id = info.pay_id;
            Data.activity.luckCard.res = info.next_res;
            Data.activity.luckCard.res_extra = info.res_extra;
            pay_info payInfo = (pay_info)Cache.PayInfo[Data.activity.luckCard.pay_id];
            priceTxt.text = string.Format("¥ {0}   抽签", payInfo.price);
            lastResTxt.text = string.Format("至少获得{0}", ResInfo.str2item(Data.activity.luckCard.res).num);
        }
        else //抽完签
        {
            Data.activity.luckCard.pay_id = 0;
            choseBtn.SetActive(false);
            endSign.SetActive(true);
        }
        // The server's participant count drives the package highlight and progress bar in
        // showGift.
        Data.activity.luckCard.count = info.count;
        showGift();
        showLogsUpdate();

        ShakeAnim(Qiu);

        stars.SetActive(false);
        stars.SetActive(true);
        Invoke("showCardPanel", 0.7f);
        
    }
    void showLogsUpdate()
    {
        // num keeps the amount of the last "gold" entry in the reward string; with none it stays
        // 0.
        List<ItemInfo> itemInfo = ResInfo.str2itemList(_info.res);
        long num = 0;
        for (int i = 0; i < itemInfo.Count; i++)
        {
            if (itemInfo[i].sysid == "gold")
            {
                num = itemInfo[i].num;
            }
        }
        string str = string.Empty;
        // Levels 1 to 5 map to fortune names, 1 being the best. Any other level leaves the name
        // empty.
        switch (_info.level)
        {
            case 5:
                str = "微吉";
                break;
            case 4:
                str = "小吉";
                break;
            case 3:
                str = "中吉";
                break;
            case 2:
                str = "吉";
                break;
            case 1:
                str = "大吉";
                break;

        }
        string strNum = string.Empty;
        // The draw's ordinal comes from the pay_id onNotify already set to the next draw, so 13,
        // 14 and 0 label the first, second and third draw. Other values leave it empty.
        switch (Data.activity.luckCard.pay_id)
        { 
            case 13:
                strNum = "一签";
                break;
        	case 14:
                strNum = "二签";
                break;
            case 0:
                strNum = "三签";
                break;
        
        }
        string newStr = string.Format("{0}今日第{1}抽到了{2}, 获得了{3}个钻石", HeroConstants.getHeroName(Data.role.role_name, Data.role.quality), strNum, str, num);
        // With up to three entries the new line is appended and shown without rolling. From four
        // on, it goes in at index 4 and rolling restarts at once. Example: five entries
        // [a,b,c,d,e] plus n give [a,b,c,d,n,e]; the immediate roll gives [b,c,d,n,e,a], putting n
        // in the fourth slot.
        if (Data.activity.luckCard.logsList.Count <= 3)
        {
            Data.activity.luckCard.logsList.Add(newStr);
            showLogList();
        }
        else
        {
            Data.activity.luckCard.logsList.Insert(4, newStr);
            // Cancelled first so the repeating roll is not started a second time.
            CancelInvoke("RollLogList");
            RollLogList();
            InvokeRepeating("RollLogList", 1, 1);

        }

    }
    void showCardPanel()
    {
        // Null if no draw has arrived yet; then nothing opens and the button keeps its state.
        if (_info != null)
        {
            cardPanel.show(_info);
            choseBtn.GetComponent<UIButton>().isEnabled = true;
        }

    }
    #region 记录更换
    //滚动新闻
    void RollLogList()
    {
        string firstLog = Data.activity.luckCard.logsList[0]; //获取第一条记录
        Data.activity.luckCard.logsList.Add(firstLog);  //添加第一条记录到最后
        Data.activity.luckCard.logsList.RemoveAt(0);    //移除第一条记录
        showLogList();
    }

    void showLogList()
    {
        //部分隐藏
        for (int i = 0; i < logsList.Count; i++)
        {
            logsList[i].gameObject.SetActive(false);
        }

        //整体替换信息
        for (int i = 0; i < Data.activity.luckCard.logsList.Count; i++)
        {
            if (i >= logsList.Count)
                break;
            logsList[i].gameObject.SetActive(true);
            logsList[i].text = Data.activity.luckCard.logsList[i];
        }
    }
    #endregion

    #region 礼包
    void showGift()
    {
        // A package is drawn at full colour once the count reaches its threshold, and dimmed to
        // 0.6 grey before that.
        package1.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[1]).num <= Data.activity.luckCard.count ? new Color(1, 1, 1) : new Color(0.6f, 0.6f, 0.6f);
        package2.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[2]).num <= Data.activity.luckCard.count ? new Color(1, 1, 1) : new Color(0.6f, 0.6f, 0.6f);
        package3.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[3]).num <= Data.activity.luckCard.count ? new Color(1, 1, 1) : new Color(0.6f, 0.6f, 0.6f);
        package4.GetComponent<UISprite>().color = ((act_luck_card_bonus)Cache.ActLuckCardBonusList[4]).num <= Data.activity.luckCard.count ? new Color(1, 1, 1) : new Color(0.6f, 0.6f, 0.6f);
        // The bar fills against a fixed 500: a count of 125 gives 0.25.
        progress.fillAmount = Data.activity.luckCard.count / 500.0f;
    }
    #endregion

    #region 显示
    public void show()
    {
        for (int i = 0; i < Data.activity.luckCard.wishList.Count; i++)
        {
            itemList[i].show(Data.activity.luckCard.wishList[i]);
        }
        // Four or fewer entries are shown still; more start the one-second roll after an immediate
        // first step.
        if (Data.activity.luckCard.logsList.Count <= 4)
        {
            showLogList();
        }
        else
        { 
            RollLogList();
            InvokeRepeating("RollLogList", 1, 1);
        }


        package1Txt.text = string.Format("{0}人", ((act_luck_card_bonus)Cache.ActLuckCardBonusList[1]).num);
        package2Txt.text = string.Format("{0}人", ((act_luck_card_bonus)Cache.ActLuckCardBonusList[2]).num);
        package3Txt.text = string.Format("{0}人", ((act_luck_card_bonus)Cache.ActLuckCardBonusList[3]).num);
        package4Txt.text = string.Format("{0}人", ((act_luck_card_bonus)Cache.ActLuckCardBonusList[4]).num);

        showGift();

        // Same zero rule as onNotify: pay_id 0 means no draws left, so the button gives way to
        // endSign.
        if (Data.activity.luckCard.pay_id != 0)
        {
            pay_info info = (pay_info)Cache.PayInfo[Data.activity.luckCard.pay_id];
            priceTxt.text = string.Format("¥ {0}   抽签", info.price);
            lastResTxt.text = string.Format("至少获得{0}", ResInfo.str2item(Data.activity.luckCard.res).num);
        }
        else
        {
            choseBtn.SetActive(false);
            endSign.SetActive(true);
        }

        ticketNumTxt.text = string.Format("幸运券:{0}", Data.bag.getItemCount("luck_ticket"));

        // Cached here for the level text and read again by the explore click.
        act_luck_card_level = (setting_info)Cache.SettingInfo["act_luck_card_level"];

        limitTxt.text = string.Format("({0}级开启)", act_luck_card_level.value);
        downTipTxt.text = string.Format("[c7c7c7]每天抽签[FFFF00]3[-]次会赠送[FFFF00]1[-]张珍贵的幸运卷({0}级后可以使用)", act_luck_card_level.value);
        // Cancelled first because show() runs on every getinfo reply, and each run would add
        // another five-second repeat.
        CancelInvoke("showWindShake");
        InvokeRepeating("showWindShake", 1, 5);
    }
    #endregion

    #region 微风摇摆-分三波，窗户内-外-叶子
    void showWindShake()
    {
        // Picks up to three wishes with equal chance for each set, walking from the last item
        // back. Each is taken with chance picks-left over items-left, e.g. 3/6 for the first of
        // six. When the two are equal the chance reaches 1, so with at least three items exactly
        // three are picked.
        int windCount = 3;
        int delayIndex = 0;
        for (int i = itemList.Count; i > 0; i--)
        {
            float probability = windCount / (float)i;
            if (Random.value <= probability)
            {
                windCount--;
                WindShake(itemList[i - 1].gameObject, delayIndex);
                // The nth pick gets n seconds of delay, so the picks sway one after another.
                delayIndex++;
                if (windCount == 0)
                    break;
            }
        }
    }
    void WindShake(GameObject go, float delay)
    {
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        // The wish's TweenRotation, via MovieUtils, swings it around z: 9 degrees and back, 6 and
        // back, 3 and back, each leg chained from the last leg's onFinished with one-shot
        // handlers, about 2.4 s plus the delay.
        TweenRotation tr = MovieUtils.getComponent<TweenRotation>(go);
        tr.delay = delay;
        tr.duration = 0.45f;
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, 9);
        tr.ResetToBeginning();
        tr.PlayForward();

        EventDelegate.Add(tr.onFinished, delegate()
        {
            tr.delay = 0;
            tr.duration = 0.45f;
            tr.from = new Vector3(0, 0, 9);
            tr.to = new Vector3(0, 0, 0);
            tr.ResetToBeginning();
            tr.PlayForward();

            EventDelegate.Add(tr.onFinished, delegate()
            {
                tr.delay = 0;
                tr.duration = 0.4f;
                tr.from = new Vector3(0, 0, 0);
                tr.to = new Vector3(0, 0, 6);

                tr.ResetToBeginning();
                tr.PlayForward();
                EventDelegate.Add(tr.onFinished, delegate()
                {
                    tr.delay = 0;
                    tr.duration = 0.4f;
                    tr.from = new Vector3(0, 0, 6);
                    tr.to = new Vector3(0, 0, 0);

                    tr.ResetToBeginning();
                    tr.PlayForward();
                    EventDelegate.Add(tr.onFinished, delegate()
                    {
                        tr.delay = 0;
                        tr.duration = 0.35f;
                        tr.from = new Vector3(0, 0, 0);
                        tr.to = new Vector3(0, 0, 3);

                        tr.ResetToBeginning();
                        tr.PlayForward();
                        EventDelegate.Add(tr.onFinished, delegate()
                        {
                            tr.delay = 0;
                            tr.duration = 0.35f;
                            tr.from = new Vector3(0, 0, 3);
                            tr.to = new Vector3(0, 0, 0);

                            tr.ResetToBeginning();
                            tr.PlayForward();
                            EventDelegate.Add(tr.onFinished, delegate()
                            {
                                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                            }, true);
                            
                        }, true);

                    }, true);

                }, true);

            }, true);

        }, true);

    }
    #endregion
    #region 点击-左右摇摆
    void ShakeAnim(GameObject go)
    {
        // The collider stays off for the whole swing and is turned back on only by the last step,
        // so clicks during the animation do nothing.
        go.GetComponent<BoxCollider>().enabled = false;
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        TweenRotation tr = MovieUtils.getComponent<TweenRotation>(go);
        tr.delay = 0;
        tr.duration = 0.2f;
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, 9);
        tr.ResetToBeginning();
        tr.PlayForward();
        // Cleared before each new handler, so callbacks left from an earlier or interrupted chain
        // cannot fire and fork the sequence.
        tr.onFinished.Clear();

        // Damped side-to-side swing: 9, -9, 6, -6, 3, -3, 0 degrees over
        // 0.2+0.5+0.4+0.3+0.4+0.3+0.2 = 2.3 s.
        EventDelegate.Add(tr.onFinished, delegate()
        {
            tr.delay = 0;
            tr.duration = 0.5f;
            tr.from = new Vector3(0, 0, 9);
            tr.to = new Vector3(0, 0, -9);
            tr.ResetToBeginning();
            tr.PlayForward();
            tr.onFinished.Clear();

            EventDelegate.Add(tr.onFinished, delegate()
            {
                tr.delay = 0;
                tr.duration = 0.4f;
                tr.from = new Vector3(0, 0, -9);
                tr.to = new Vector3(0, 0, 6);

                tr.ResetToBeginning();
                tr.PlayForward();
                tr.onFinished.Clear();
                EventDelegate.Add(tr.onFinished, delegate()
                {
                    tr.delay = 0;
                    tr.duration = 0.3f;
                    tr.from = new Vector3(0, 0, 6);
                    tr.to = new Vector3(0, 0, -6);

                    tr.ResetToBeginning();
                    tr.PlayForward();
                    tr.onFinished.Clear();
                    EventDelegate.Add(tr.onFinished, delegate()
                    {
                        tr.delay = 0;
                        tr.duration = 0.4f;
                        tr.from = new Vector3(0, 0, -6);
                        tr.to = new Vector3(0, 0, 3);

                        tr.ResetToBeginning();
                        tr.PlayForward();
                        tr.onFinished.Clear();
                        EventDelegate.Add(tr.onFinished, delegate()
                        {
                            tr.delay = 0;
                            tr.duration = 0.3f;
                            tr.from = new Vector3(0, 0, 3);
                            tr.to = new Vector3(0, 0, -3);

                            tr.ResetToBeginning();
                            tr.PlayForward();
                            tr.onFinished.Clear();
                            EventDelegate.Add(tr.onFinished, delegate()
                            {
                                tr.delay = 0;
                                tr.duration = 0.2f;
                                tr.from = new Vector3(0, 0, -3);
                                tr.to = new Vector3(0, 0, 0);

                                tr.ResetToBeginning();
                                tr.PlayForward();
                                tr.onFinished.Clear();

                                EventDelegate.Add(tr.onFinished, delegate()
                                {
                                    go.GetComponent<BoxCollider>().enabled = true;
                                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                                }, true);
                                
                            }, true);

                        }, true);

                    }, true);

                }, true);

            }, true);

        }, true);
    }
    #endregion
    //内部类
    public class LuckCardNotify
    { 
        /// <summary>
        /// Filled by JsonMapper.ToObject from the notify message's data, so the property names have
        /// to match that object's keys.
        /// </summary>
        public int type
	    {
		    get;
		    set;
	    }

        public int level
        {
            get;
            set;
        }

        public int multi
        {
            get;
            set;
        }

        public string desc
        {
            get;
            set;
        }

        public string res
        {

            get;
            set;
        }

        public int pay_id
        {
            get;
            set;
        }
        
        public string next_res
        {
            get;
            set;
        }

        public string res_extra
        {
            get;
            set;
        }
        
        public int count
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Shape of the LuckCard_shop reply, mapped by JsonMapper in onShop and handed whole to
    /// explorePanel.show.
    /// </summary>
    public class LuckCardShop
    { 
        public int num
	    {
		    get;
		    set;
	    }

        public string req_1
        {
            get;
            set;
        }

        public string req_2
        {
            get;
            set;
        }

        public int reqnum
        {
            get;
            set;
        }

        public string ensure
        {
            get;
            set;
        }
    }
}
