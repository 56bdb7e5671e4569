/*
 * Drives the land war screen: show() fills the labels from Data.landWar.landInfo, lays out and
 * binds the mineral slots, and starts three timers, while socket handlers registered in OnEnable
 * change that shared landInfo and redraw just the affected widgets. Button clicks either lazily
 * load a child panel under this transform and reuse it on later clicks, or send a socket command
 * whose reply comes back through one of the handlers. The timers redraw the fight cooldown and the
 * countdowns every second and request leader stats every five seconds; OnDisable removes the
 * handlers and cancels all three timers.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public class LandWarPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject knightRankBtn;
    public GameObject detailBtn;
    public GameObject warCdBtn;
    public GameObject addBtn;
    public GameObject warListBtn;
    public UIToggle checkBox;

    public UILabel titleTxt;
    public UILabel starTxt;

    public UILabel tipTxt;
    public UILabel endTimeTxt;
    public UILabel warCdTxt;
    public UILabel digCount;

    public UILabel leftShortNameTxt;
    public UILabel leftMineralTxt;
    public UILabel leftScoreTxt;

    public UILabel rightShortNameTxt;
    public UILabel rightMineralTxt;
    public UILabel rightScoreTxt;
    public UILabel rightRankTxt;

    public UILabel downTxt;


    public LandWarNoticeItem noticeItem1;
    public LandWarNoticeItem noticeItem2;
    public LandWarNoticeItem noticeItem3;

    public LandWarBigCard bigCard;

    public UISprite myCard;

    public UILabel cardNameTxt;
    public UILabel flashTxt;
    public UISprite propertySign;
    public UISprite cardSign;
	public GameObject usedSign;
    public UILabel fullTxt;

    /// <summary>
    /// Every mineral slot placed in the scene; show() activates only as many as the land's star
    /// count needs, taken from the end of this list.
    /// </summary>
    public List<LandWarMineral> mineralList;

    /// <summary>
    /// The active slots in mineralList order, so newList[i] shows landInfo.gemsList[i]; rebuilt by
    /// each show() call.
    /// </summary>
    private List<LandWarMineral> newList;

    public PushMsgPanel _msgPanel;
    public LandWarFirePanel _firePanel;
    
    private LandWarGradePanel2 knightPanel;
    private LandWarCardPanel cardPanel;
    private LandWarBuyPanel buyPanel;
    private LandWarListPanel2 listPanel;
    private LandWarReplyPanel replayPanel;
	private LandWarTipPanel balancePanel;
    /// <summary>
    /// The three notice items in fixed order, so item i shows card log i.
    /// </summary>
    private List<LandWarNoticeItem> cardLogList;


    public void Awake()
    {
        UIEventListener.Get(knightRankBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(detailBtn).onClick = onClick;
        UIEventListener.Get(warCdBtn).onClick = onClick;
        UIEventListener.Get(addBtn).onClick = onClick;

        UIEventListener.Get(warListBtn).onClick = onClick;
        // The check box is a toggle, so its click sends the speed setting to the server instead of
        // opening a panel.
        UIEventListener.Get(checkBox.gameObject).onClick = onClick;

        cardLogList = new List<LandWarNoticeItem>();
        cardLogList.Add(noticeItem1);
        cardLogList.Add(noticeItem2);
        cardLogList.Add(noticeItem3);


        tipTxt.gameObject.SetActive(false);
        fullTxt.text = "[00ff00]您所在骑士团可占领地已达上限[-]";
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (knightRankBtn == go)
        {
            // Each child panel is loaded from its prefab on the first click only and kept in this
            // field, so later clicks reuse the same instance.
            if (knightPanel == null)
            {
                knightPanel = ToolKit.loadPrefab<LandWarGradePanel2>("panles/LandWarGradePanel2", transform, "LandWarGradePanel2");
            }
            knightPanel.gameObject.SetActive(true);
        }
        else if (closeBtn == go)
        {
            // Leaving sends UnionWar_leaveland before this panel is swapped for the land list; no
            // reply is awaited.
            Socket.Send(CMD.UnionWar_leaveland, null, null);
            main.hideLandWarPanel();
            main.showLandListPanel(true);
        }
        else if (detailBtn == go)
        {
            if (cardPanel == null)
            {
                cardPanel = ToolKit.loadPrefab<LandWarCardPanel>("panles/LandWarCardPanel", transform, "LandWarCardPanel");
            }
            cardPanel.gameObject.SetActive(true);
        }
        else if (warCdBtn == go)
        {

            // The clear cost comes from the union_war_cd_req setting, parsed by ResInfo.str2info;
            // only its num is shown in the dialog.
            setting_info cdReq = (setting_info)Cache.SettingInfo["union_war_cd_req"];
            ResInfo resClear = ResInfo.str2info(cdReq.value);

            DiamondsDialog.show("提示", "本次清除CD需要" + resClear.num + "彩钻(优先消耗钻石)",
                Data.checkDiamondsTip(DiamondsTip.LandWarCD), (yes, check) =>
                {
                    // The clear command is sent only when the dialog is confirmed; its reply runs
                    // onClearCD, and a ticked check box stores the LandWarCD tip choice through
                    // Data.addDiamondsTip.
                    if (yes)
                    {
                        Socket.Send(CMD.UnionWar_clearcd);
                        if (check)
                            Data.addDiamondsTip(DiamondsTip.LandWarCD);
                    }
                });

        }
        else if (addBtn == go)
        {
            if (buyPanel == null)
            {
                buyPanel = ToolKit.loadPrefab<LandWarBuyPanel>("panles/LandWarBuyPanel", transform, "LandWarBuyPanel");
            }
            buyPanel.show();
        }
        else if (warListBtn == go)
        {
            if (listPanel == null)
            {
                listPanel = ToolKit.loadPrefab<LandWarListPanel2>("panles/LandWarListPanel2", transform, "LandWarListPanel2");
            }
            listPanel.gameObject.SetActive(true);
        }
        else if (checkBox.gameObject == go)
        {
            // A ticked box sends type 1 and a cleared one type 0, matching the speed == 1 test
            // that show() uses to set the box.
            int checkbox = checkBox.value ? 1 : 0;
            JsonData da = new JsonData();
            da["type"] = checkbox;
            Socket.Send(CMD.UnionWar_speed, da);
        }
    }

    public void OnEnable()
    {
        // Handlers are registered only when Socket exists; OnDisable removes the same seventeen
        // commands and the same role binding under the same test, so both lists must change
        // together.
        if (Socket)
        {
            Socket.addCallBack(CMD.UnionWar_sync, onSync);
            Socket.addCallBack(CMD.UnionWar_syncdouble, onSyncDouble);
            Socket.addCallBack(CMD.UnionWar_occupy, onOccupy);
            Socket.addCallBack(CMD.UnionWar_leave, onLeave);
            Socket.addCallBack(CMD.UnionWar_fire, onFire);
            Socket.addCallBack(CMD.UnionWar_kill, onKill);
            Socket.addCallBack(CMD.UnionWar_clearcd, onClearCD);
            Socket.addCallBack(CMD.UnionWar_card, onCard);
            Socket.addCallBack(CMD.UnionWar_close, onClose);
            Socket.addCallBack(CMD.UnionWar_balance, onBalance);
            Socket.addCallBack(CMD.UnionWar_refresCard, onRefresCard);
            Socket.addCallBack(CMD.UnionWar_ahead, onAhead);
            Socket.addCallBack(CMD.UnionWar_cardlog, onCardlog);
            Socket.addCallBack(CMD.UnionWar_push, onPush);
            Socket.addCallBack(CMD.UnionWar_enterland, onEnterLand);
            Socket.addCallBack(CMD.UnionWar_notify, onNotifyLand);
            Socket.addCallBack(CMD.UnionWar_usecard, onUseCard);
            // The union_war_double binding routes every Data.role update of that key, such as the
            // one in onSyncDouble, to digChange.
            Data.role.bind("union_war_double", digChange, true);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.UnionWar_sync, onSync);
            Socket.removeCallBack(CMD.UnionWar_syncdouble, onSyncDouble);
            Socket.removeCallBack(CMD.UnionWar_occupy, onOccupy);
            Socket.removeCallBack(CMD.UnionWar_leave, onLeave);
            Socket.removeCallBack(CMD.UnionWar_fire, onFire);
            Socket.removeCallBack(CMD.UnionWar_kill, onKill);
            Socket.removeCallBack(CMD.UnionWar_clearcd, onClearCD);
            Socket.removeCallBack(CMD.UnionWar_card, onCard);
            Socket.removeCallBack(CMD.UnionWar_close, onClose);
            Socket.removeCallBack(CMD.UnionWar_balance, onBalance);
            Socket.removeCallBack(CMD.UnionWar_refresCard, onRefresCard);
            Socket.removeCallBack(CMD.UnionWar_ahead, onAhead);
            Socket.removeCallBack(CMD.UnionWar_cardlog, onCardlog);
            Socket.removeCallBack(CMD.UnionWar_push, onPush);
            Socket.removeCallBack(CMD.UnionWar_enterland, onEnterLand);
            Socket.removeCallBack(CMD.UnionWar_notify, onNotifyLand);
            Socket.removeCallBack(CMD.UnionWar_usecard, onUseCard);
            Data.role.unbind("union_war_double", digChange);
        }

        // Stops the showFightCD, showCDtime and sendAhead timers started in show(), so none of
        // them runs while the panel is hidden.
        base.CancelInvoke();
    }

    void onUseCard(JsonData msg)
    {
        // The server's reply to a card use marks the current card used, which shows the used sign
        // and lets the reply panel's countdown appear.
        Data.landWar.landInfo.card_used = 1;
        usedSign.gameObject.SetActive(Data.landWar.landInfo.card_used == 1);
        Tip.show("[00ff00]" + Data.landWar.landInfo.card.desc_4 + "[-]", 20);
    }


    void onNotifyLand(JsonData msg)
    {
        Data.landWar.landInfo.limit = (int)msg["data"]["land_limit"];
        // A limit of 1 shows the notice that the knight order has reached its land cap; any other
        // value hides it.
        fullTxt.gameObject.SetActive(Data.landWar.landInfo.limit == 1);
    }

    void onEnterLand(JsonData msg)
    {
        // Entering a land rebuilds landInfo from the reply, then hides and reshows this panel so
        // the screen is redrawn from the new data.
        Data.landWar.initLandInfo(msg["data"]);
        main.hideLandWarPanel();
        main.showLandWarPanel();
    }

    void onPush(JsonData msg)
    {
        PushMsgPanel.PushMsg pushMsg = Data.landWar.json2info<PushMsgPanel.PushMsg>(msg["data"]);
        // Each pushed message is stamped with the name of the panel open at the moment it arrives.
        pushMsg.menu = main.nowPanel.name;
        _msgPanel.showMsg(pushMsg);
    }

    void onCardlog(JsonData msg)
    {
        JsonData cards = msg["data"]["logs"];

        // The log list is replaced, not appended to, so it holds exactly the entries of this
        // reply.
        Data.landWar.landInfo.cardLogList = new List<LandWarData.CardLog>();
        for (int i = 0; i < cards.Count; i++)
        {
            Data.landWar.landInfo.cardLogList.Add(Data.landWar.json2info<LandWarData.CardLog>(cards[i]));
        }

        showCardLogs();
    }

    /// <summary>
    /// Reply to the sendAhead poll: stores the leading order's and this order's mining and score
    /// figures and redraws both sides the same way show() does.
    /// </summary>
    void onAhead(JsonData msg)
    {
        Data.landWar.landInfo.first = msg["data"]["first"].ToString();
        Data.landWar.landInfo.first_gem = (int)msg["data"]["first_gem"];
        Data.landWar.landInfo.first_score = (int)msg["data"]["first_score"];
        Data.landWar.landInfo.my = msg["data"]["my"].ToString();
        Data.landWar.landInfo.my_rank = (int)msg["data"]["my_rank"];
        Data.landWar.landInfo.my_gem = (int)msg["data"]["my_gem"];
        Data.landWar.landInfo.my_score = (int)msg["data"]["my_score"];

        leftShortNameTxt.text = Data.landWar.landInfo.first;
        leftMineralTxt.text = "采矿 " + Data.landWar.landInfo.first_gem + "%";
        leftScoreTxt.text = "积分 " + Data.landWar.landInfo.first_score + "%";

        rightShortNameTxt.text = Data.landWar.landInfo.my;
        rightRankTxt.text = "[00ff00]我方骑士团(第" + Data.landWar.landInfo.my_rank + ")[-]";
        rightMineralTxt.text = "采矿 " + Data.landWar.landInfo.my_gem + "%";
        rightScoreTxt.text = "积分 " + Data.landWar.landInfo.my_score + "%";
    }

    void onRefresCard(JsonData msg)
    {
        int cardId = (int)msg["data"]["id"];
        int cardExpire = (int)msg["data"]["expire"];

        Data.landWar.landInfo.card_id = cardId;
        Data.landWar.landInfo.card_expire = cardExpire;
        // A new card starts unused, so the used sign goes off and the reply panel's buttons can be
        // enabled again.
        Data.landWar.landInfo.card_used = 0;
        Data.landWar.landInfo.card = (union_war_card)Cache.UnionWarCardList[Data.landWar.landInfo.card_id];

        showSelfCard();

        // The card panel is refreshed only if it was ever loaded; otherwise it picks up the new
        // card when first opened.
        if (cardPanel != null)
        {
            cardPanel.show();
        }
    }

    void onBalance(JsonData msg)
    {
        LandWarData.LandBalance balanceInfo = Data.landWar.json2info<LandWarData.LandBalance>(msg["data"]);
        // The balance panel is loaded on the first result and reused for later ones.
        if (balancePanel == null)
        {
            balancePanel = ToolKit.loadPrefab<LandWarTipPanel>("panles/LandWarTipPanel", transform, "LandWarTipPanel");
        }
        balancePanel.show(balanceInfo);
    }

    void onClose(JsonData msg)
    {
        // When the war closes, this panel gives way to the first land war panel, then the end
        // report is stored before the end panel that shows it opens.
        main.hideLandWarPanel();
        main.showLandWarFirstPanel();

        Data.landWar.initLandReport(msg["data"]);
        main.showLandEndPanel();
    }

    void onCard(JsonData msg)
    {
        LandWarData.UseCardInfo card = Data.landWar.json2info<LandWarData.UseCardInfo>(msg["data"]);
        showCard(card);

        // After a card is played, the log is requested again; its reply runs onCardlog, which
        // redraws the notice items.
        Socket.Send(CMD.UnionWar_cardlog);
    }

    void onSyncDouble(JsonData msg)
    {
        int digValue = (int)msg["data"]["value"];
        Data.role.update("union_war_double", digValue);
    }

    /// <summary>
    /// Called through the union_war_double binding with the new count, so the label follows
    /// Data.role rather than the socket message directly.
    /// </summary>
    void digChange(object value)
    {
        digCount.text = "双倍采矿 [00ff00](" + value + ")[-]";
    }

    void onClearCD(JsonData msg)
    {
        // Zero means no cooldown, so showFightCD shows zero time and hides the clear button at
        // once instead of waiting for the next tick.
        Data.landWar.landInfo.fire_cd = 0;
        showFightCD();
    }

    void onKill(JsonData msg)
    {
        LandWarData.KillInfo info = Data.landWar.json2info<LandWarData.KillInfo>(msg["data"]);

        // Slots are matched by gem position, not by index, so the update reaches the right slot
        // whatever order newList has.
        for (int i = 0; i < newList.Count; i++)
        {
            if (newList[i].gemInfo.pos == info.pos)
            {
                // The hit shown is the drop from the stored hp to the new hp; for example stored
                // 500 and received 420 give -80, and the new hp is stored before the slot redraws.
                int hurtValue = newList[i].gemInfo.hp - info.hp;
                newList[i].gemInfo.hp = info.hp;
                newList[i].show(newList[i].gemInfo);
                newList[i].showUserHurt("[ff0000]" + info.role_name + "攻击-" + hurtValue + "[-]");
                break;
            }
        }
    }

    void onLeave(JsonData msg)
    {
        int pos = (int)msg["data"]["pos"];
        for (int i = 0; i < newList.Count; i++)
        {
            if (newList[i].gemInfo.pos == pos)
            {
                // An empty owner marks the slot as no longer held; the slot then redraws from its
                // own gem data.
                newList[i].gemInfo.owner = string.Empty;
                newList[i].show(newList[i].gemInfo);
                break;
            }
        }
    }

    void onFire(JsonData msg)
    {
        int held = (int)msg["data"]["held"];
        int scoreCount = (int)msg["data"]["score"];
        int hurtCount = (int)msg["data"]["hurt"];
        int win = (int)msg["data"]["win"];
        _firePanel.show(scoreCount, hurtCount, held, win);

        // The reply carries the new absolute cooldown end, which the once-a-second showFightCD
        // timer then counts down.
        Data.landWar.landInfo.fire_cd = (int)msg["data"]["fire_cd"];
        showFightCD();
    }

    void onOccupy(JsonData msg)
    {
        // initOccupy turns the reply into a gem; a gem with fly 0 also gets a 5-second countdown
        // on its slot.
        LandWarData.Gem gemInfo = Data.landWar.initOccupy(msg["data"]);
        for (int i = 0; i < newList.Count; i++)
        {
            if (newList[i].gemInfo.pos == gemInfo.pos)
            {
                newList[i].show(gemInfo);

                if (gemInfo.fly == 0)
                {
                    newList[i].showCD(5);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Start runs once per instance, so show() and its timers are set up once; a new land gets a
    /// fresh panel through onEnterLand.
    /// </summary>
    public void Start()
    {
        show();
    }

    void onSync(JsonData msg)
    {
        Data.landWar.updateLandInfo(msg["data"]);

        // Sync matches slots by index, relying on gemsList and newList sharing one order, unlike
        // the position search in the other handlers.
        for (int i = 0; i < Data.landWar.landInfo.gemsList.Count; i++)
        {
            newList[i].showGemChange();
        }
    }

    public void show()
    {

        titleTxt.text = Data.landWar.landInfo.land.name;
        starTxt.text = Data.landWar.landInfo.land.star + "";


        checkBox.value = Data.landWar.landInfo.speed == 1;
        leftShortNameTxt.text = Data.landWar.landInfo.first;
        leftMineralTxt.text = "采矿 " + Data.landWar.landInfo.first_gem + "%";
        leftScoreTxt.text = "积分 " + Data.landWar.landInfo.first_score + "%";

        rightShortNameTxt.text = Data.landWar.landInfo.my;
        rightRankTxt.text = "[00ff00]我方骑士团(第" + Data.landWar.landInfo.my_rank + ")[-]";
        rightMineralTxt.text = "采矿 " + Data.landWar.landInfo.my_gem + "%";
        rightScoreTxt.text = "积分 " + Data.landWar.landInfo.my_score + "%";

        fullTxt.gameObject.SetActive(Data.landWar.landInfo.limit == 1);


        showFightCD();
        InvokeRepeating("showFightCD", 1, 1);

        int showCount = 0;
        bool isTwoLine = true;

        // Star count fixes how many slots appear and whether the first three form two rows or the
        // first two form one pair; stars outside 1 to 6 keep showCount 0, so no slot shows and
        // newList ends empty.
        if (Data.landWar.landInfo.land.star == 6)
        {
            showCount = 15;
            isTwoLine = true;
        }
        else if (Data.landWar.landInfo.land.star == 5)
        {
            showCount = 12;
            isTwoLine = true;
        }
        else if (Data.landWar.landInfo.land.star == 4)
        {
            showCount = 11;
            isTwoLine = false;
        }
        else if (Data.landWar.landInfo.land.star == 3)
        {
            showCount = 9;
            isTwoLine = true;
        }
        else if (Data.landWar.landInfo.land.star == 2)
        {
            showCount = 8;
            isTwoLine = false;
        }
        else if (Data.landWar.landInfo.land.star == 1)
        {
            showCount = 6;
            isTwoLine = true;
        }

        for (int i = 0; i < mineralList.Count; i++)
        {
            mineralList[i].gameObject.SetActive(false);
        }


        // Walks from the last slot down to index Count - showCount, so the list needs at least
        // showCount entries; for example 15 slots and 4 stars activate indices 14 down to 4.
        for (int i = mineralList.Count - 1; i >= mineralList.Count - showCount; i--)
        {
            mineralList[i].gameObject.SetActive(true);
            float x = mineralList[i].transform.localPosition.x;
            float y = mineralList[i].transform.localPosition.y;

            if (isTwoLine)
            {
                // The offset i - Count + showCount is the slot's place among the shown ones, 0
                // being the first; only places 0 to 2 are moved, the rest keep their scene
                // position.
                if ((i - mineralList.Count + showCount) == 2)
                {
                    // With two lines, place 2 goes right at x 100, place 1 left at x -100, and
                    // place 0 centres at x 0 and rises 108 above its scene y.
                    x = 100;
                }
                else if ((i - mineralList.Count + showCount) == 1)
                {
                    x = -100;
                }
                else if ((i - mineralList.Count + showCount) == 0)
                {
                    x = 0;
                    y = mineralList[i].transform.localPosition.y + 108f;
                }
            }
            else
            {
                // With one line, places 1 and 0 become a pair at x 100 and x -100; for 4 stars and
                // 15 slots these are indices 5 and 4.
                if ((i - mineralList.Count + showCount) == 1)
                {
                    x = 100;
                }
                else if ((i - mineralList.Count + showCount) == 0)
                {
                    x = -100;
                }
            }

            mineralList[i].transform.localPosition = new Vector3(x, y);
        }


        // Collects the active slots in list order, so gem i lands on slot Count - showCount + i.
        newList = new List<LandWarMineral>();
        for (int i = 0; i < mineralList.Count; i++)
        {
            if (mineralList[i].gameObject.activeSelf)
            {
                newList.Add(mineralList[i]);
            }
        }

        for (int i = 0; i < Data.landWar.landInfo.gemsList.Count; i++)
        {
            newList[i].show(Data.landWar.landInfo.gemsList[i]);
        }


        showCDtime();
        InvokeRepeating("showCDtime", 1, 1);

        showSelfCard();
        showCardLogs();
        // Polls leader stats every five seconds, starting five seconds after show(); the replies
        // run onAhead.
        InvokeRepeating("sendAhead", 5, 5f);
    }

    void sendAhead()
    {
        JsonData da = new JsonData();
        da["id"] = Data.landWar.landInfo.id;
        Socket.Send(CMD.UnionWar_ahead, da);
    }

    void showSelfCard()
    {
        // Category 1 gets yellow text, the good mark and the first badge, and any other category
        // gets white text, the bad mark and the second badge; the icon sprite name is card plus
        // the card id.
        union_war_card card = (union_war_card)Cache.UnionWarCardList[Data.landWar.landInfo.card_id];
        string color = card.category == 1 ? "[ffff00]" : "[ffffff]";

        cardNameTxt.text = color + card.name + "[-]";
        propertySign.spriteName = card.category == 1 ? "goodmark" : "badmark";
        myCard.spriteName = card.category == 1 ? "badgecard1" : "badgecard2";
        cardSign.spriteName = "card" + card.id;

		usedSign.gameObject.SetActive(Data.landWar.landInfo.card_used == 1);
    }

    void showCardLogs()
    {

        // The empty-log tip shows only when there are no logs; items without a log get null so
        // they show as empty.
        tipTxt.gameObject.SetActive(Data.landWar.landInfo.cardLogList.Count == 0);

        for (int i = 0; i < cardLogList.Count; i++)
        {
            if (i < Data.landWar.landInfo.cardLogList.Count)
            {
                cardLogList[i].show(Data.landWar.landInfo.cardLogList[i]);
            }
            else
            {
                cardLogList[i].show(null);
            }
            // Each item gets a reference to this panel, which has the public showReplayPanel.
            cardLogList[i].panel = this;
        }
    }

    void showNoticeInfo(GameObject item, LandWarData.CardLog info)
    {

    }

    void showCDtime()
    {

        int endTime = Data.landWar.endTime - Data.role.local_time;
        endTimeTxt.text = "结束时间：" + StringUtil.timeFormat(endTime, true, false);

        // Once card_expire has passed, each one-second tick sends a refresh request until
        // onRefresCard stores a later expiry.
        int flashTime = Data.landWar.landInfo.card_expire - Data.role.local_time;

        if (flashTime < 0)
        {
            Socket.Send(CMD.UnionWar_refresCard);
        }
        else
        {
            flashTxt.text = "[ff0000]" + StringUtil.timeFormat(flashTime, false) + "[-]后刷新";
        }
    }

    void showFightCD()
    {
        // fire_cd holds an absolute end time, and 0 means no cooldown; it is not a remaining
        // count.
        if (Data.landWar.landInfo.fire_cd <= Data.role.local_time)
        {
            warCdTxt.text = "冷却时间：" + StringUtil.timeFormat(0, false);
            warCdBtn.SetActive(false);
        }
        else
        {
            int fireTime = Data.landWar.landInfo.fire_cd - Data.role.local_time;
            warCdTxt.text = "冷却时间：" + StringUtil.timeFormat(fireTime, false);
            warCdBtn.SetActive(true);
        }
    }

    void showCard(LandWarData.UseCardInfo useCard)
    {
        //弹出卡牌
        bigCard.showMovie(useCard);
    }

    /// <summary>
    /// Reached from outside this class with a card log entry; the reply panel is loaded on first
    /// use and reused afterwards.
    /// </summary>
    public void showReplayPanel(LandWarData.CardLog info)
    {
        if (replayPanel == null)
        {
            replayPanel = ToolKit.loadPrefab<LandWarReplyPanel>("panles/LandWarReplyPanel", transform, "LandWarReplyPanel");
        }
        replayPanel.show(info);
    }
}
