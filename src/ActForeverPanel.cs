/*
 * Runs the permanent card panel: it shows whether the card can be bought, claimed today or is
 * already claimed, and it shows the bonus amount, a ticker of recent buyers and a countdown to the
 * end. OnEnable registers the info and reward handlers, then asks the server for info. onInfo
 * stores the reply in Data.activity.actForever and calls show, which redraws everything from that
 * shared data. A claim click sends only the reward request, and its reply triggers a new info
 * request, so the buttons always follow the server's state.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 永久月卡
/// </summary>
public class ActForeverPanel : BaseMonoBehaviour {
    public GameObject closeBtn;
    public GameObject buyBtn;
    public GameObject getBtn;
    public GameObject getTxt;
    public UILabel timeTxt;
    public Transform tipTxts;
    public Transform nums;

    private List<UILabel> tipTxtList;
    private List<UISprite> numList;
    private setting_info act_card_forever_bonus;
    private string price = string.Empty;

    /// <summary>
    /// Caches the seven tip labels (tipTxt1..tipTxt7) and the four digit sprites (num1..num4) by
    /// child name and hides them all; show reveals only as many as it fills. A missing child makes
    /// Find return null and GetComponent throw here.
    /// </summary>
    public void Awake () {
        tipTxtList = new List<UILabel>();
        for (int i=1; i<=7; i++) {
            UILabel txt = tipTxts.Find("tipTxt" + i).GetComponent<UILabel>();
            tipTxtList.Add(txt);
            txt.gameObject.SetActive(false);
        }

        numList = new List<UISprite>();
        for (int i=1; i<=4; i++) {
            UISprite spr = nums.Find("num" + i).GetComponent<UISprite>();
            numList.Add(spr);
            spr.gameObject.SetActive(false);
        }

        // All three buttons share onClick, which tells them apart by comparing the clicked
        // object's reference.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(buyBtn).onClick = onClick;
        UIEventListener.Get(getBtn).onClick = onClick;
    }

    /// <summary>
    /// 界面按钮处理
    /// </summary>
    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            main.hideActForeverPanel();
            main.showIndexPanel();
        } else if (go == buyBtn) {
            main.hideActForeverPanel();
            main.showRechargePanel();
        } else if (go == getBtn) {
            // Only sends the request; the visible state changes after onReward triggers a fresh
            // info request.
            Socket.Send(CMD.ActForever_reward);
        }
    }
    
    public void OnEnable() {
        // Handlers are added before the info request is sent, so the reply always finds onInfo
        // registered.
        if (Socket) {
            Socket.addCallBack(CMD.ActForever_getinfo, onInfo);
            Socket.addCallBack(CMD.ActForever_reward, onReward);
            Socket.Send(CMD.ActForever_getinfo);
        }
    }

    public void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.ActForever_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActForever_reward, onReward);
        }
    }

    /// <summary>
    /// 获取三年卡信息
    /// </summary>
    private void onInfo(JsonData msg) {
        Data.activity.initActForever(msg["data"]);
        show();
    }

    /// <summary>
    /// 领取每日钻石
    /// </summary>
    private void onReward(JsonData msg) {
        // Asks for info again instead of editing local state, so onInfo redraws the buttons from
        // the server's updated state.
        Socket.Send(CMD.ActForever_getinfo);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void show() {
        // State 0 shows the buy button, 1 shows the claim button and 2 shows the claimed text; for
        // these values exactly one is visible.
        buyBtn.SetActive(Data.activity.actForever.state == 0);
        getBtn.SetActive(Data.activity.actForever.state == 1);
        getTxt.SetActive(Data.activity.actForever.state == 2);

        // The bonus item's count is drawn one character at a time with sprite "multiple" plus the
        // digit. For example, 3000 uses multiple3, multiple0, multiple0, multiple0 on num1..num4.
        act_card_forever_bonus = (setting_info)Cache.SettingInfo["act_card_forever_bonus"];
        ItemInfo info = ResInfo.str2item(act_card_forever_bonus.value);
        price = info.num.ToString();
        for (int i=0; i<price.Length; i++) {
            numList[i].spriteName = "multiple" + price[i];
            numList[i].gameObject.SetActive(true);
        }

        // Up to six entries fit the labels and stay still. With seven or more, the ticker rotates
        // once a second; CancelInvoke first keeps a repeated show from stacking a second ticker.
        if (Data.activity.actForever.logList.Count < 7) {//不滚动
            showTipList();
        } else {//滚动
            CancelInvoke("showTipListMovie");
            showTipList();
            InvokeRepeating("showTipListMovie", 1, 1);
        }

        // Cancelling before restarting keeps a single countdown, and the direct call fills the
        // label at once instead of one second later.
        CancelInvoke("reduceTime");
        reduceTime();
        InvokeRepeating("reduceTime", 1, 1);
    }

    /// <summary>
    /// 滚动提示
    /// </summary>
    private void showTipListMovie() {
        // Rotates the shared log list by moving its first entry to the end, so every label shifts
        // up by one line: [A,B,...,H] becomes [B,...,H,A].
        string str = Data.activity.actForever.logList[0];
        Data.activity.actForever.logList.Add(str);
        Data.activity.actForever.logList.RemoveAt(0);
        showTipList();
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    private void showTipList() {
        // At most seven lines are written, one per cached label.
        for (int i=0; i<Data.activity.actForever.logList.Count; i++) {
            if (i >= 7) {
                break;
            }
            tipTxtList[i].text = Data.activity.actForever.logList[i] + "已购买[ffd800]三年卡[-], 获得[ffd800]" + price + "钻石[-]";
            tipTxtList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void reduceTime() {
        // Remaining seconds: more than 86400 shows yellow, 1 to 86400 shows red, and 0 or less
        // shows the ended text.
        int reduceSecond = Data.activity.actForever.end_time - Data.role.local_time;
        if (reduceSecond > 24 * 60 * 60) {
            timeTxt.text = string.Format("{0}{1}", "[FFFF00]", StringUtil.timeFormat(reduceSecond, true, true));
        } else if (reduceSecond > 0 && reduceSecond <= 24 * 60 * 60) {
            timeTxt.text = string.Format("{0}{1}", "[FF0000]", StringUtil.timeFormat(reduceSecond, true, true));
        } else if (reduceSecond <= 0) {
            timeTxt.text = "活动已结束";
            // While a claim is pending (state 1), the panel stays usable and the timer keeps
            // ticking. Otherwise it clears the role's act_forever flag, disables buying, hides and
            // re-lays out the index gift button and stops the countdown.
            if (Data.activity.actForever.state != 1) {
                Data.role.act_forever = 0;
                buyBtn.GetComponent<UIButton>().isEnabled = false;
                main.indexPanel.giftBtn12.SetActive(false);
                main.indexPanel.giftGrid.Reposition();
                CancelInvoke("reduceTime");
            }
        }
    }
}
