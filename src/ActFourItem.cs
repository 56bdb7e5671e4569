/*
 * Draws one row of an activity list in one of four modes: cumulative top-up, single top-up, mall
 * exchange or daily hero bank. The mode depends on which show overload is called. Each overload
 * records _type and keeps its info object, so onClick later knows which request to send and with
 * which id or day. Before a claim or exchange request is sent, the row stores itself in
 * actFourPanel.select, so the panel's reply handler updates this row's buttons and texts.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

/// <summary>
/// 活动条目
/// </summary>
public class ActFourItem : BaseMonoBehaviour {
    public GameObject getBtn;
    public GameObject rechargeBtn;
    public GameObject exchangeBtn;
    public GameObject getTxt;
    public UILabel titleTxt;
    public UILabel exNumTxt;
    public UILabel countTxt;
    public UILabel priceTxt;
    public Transform Grid;
    public GameObject mall;
    public ItemBox reqBox;
    public ItemBox resBox;
    public UISprite discountSign;

    private List<ItemBox> boxList;
    /// <summary>
    /// Only the show overloads set this; the hero bank overload sets it to 4, which the trailing
    /// note does not list.
    /// </summary>
    private int _type;//1充值回馈，2单笔充值，3神秘商人
    public ActivityData.ActPayOnceInfo payOnceInfo;
    public ActivityData.ActPayMoreInfo payMoreInfo;
    public ActivityData.ActMallInfo mallInfo;
    public ActivityData.ActHeroBankInfo heroBankInfo;
    public ActFourPanel actFourPanel;

    public void Awake () {
        boxList = new List<ItemBox>();
        // Expects the Grid children to be named ItemBox1..ItemBoxN, where N is childCount; every
        // box starts hidden until a show overload fills it.
        for (int i=1; i<=Grid.childCount; i++) {
            ItemBox box = Grid.Find(string.Format("{0}{1}", "ItemBox", i)).GetComponent<ItemBox>();
            boxList.Add(box);
            box.gameObject.SetActive(false);
        }

        UIEventListener.Get(getBtn).onClick = onClick;
        UIEventListener.Get(rechargeBtn).onClick = onClick;
        UIEventListener.Get(exchangeBtn).onClick = onClick;
    }

    /// <summary>
    /// 界面按钮处理
    /// </summary>
    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == getBtn) {
            // The select field must point at this row before the request goes out, because the
            // panel's reward handler changes whichever row select holds when the reply arrives.
            actFourPanel.select = gameObject.GetComponent<ActFourItem>();
            if (_type == 1) {
                JsonData data = new JsonData();
                data["id"] = payMoreInfo.id;
                Socket.Send(CMD.ActPayMore_reward, data);
            } else if (_type == 2) {
                JsonData data = new JsonData();
                data["id"] = payOnceInfo.id;
                Socket.Send(CMD.ActPayOnce_reward, data);
            } else if (_type == 4) {
                JsonData data = new JsonData();
                // Hero bank rewards are claimed by day number rather than by entry id.
                data["day"] = heroBankInfo.day;
                Socket.Send(CMD.ActHeroBank_reward, data);
            }
        } else if (go == rechargeBtn) {
            main.hideActFourPanel();
            main.showRechargePanel();
        } else if (go == exchangeBtn) {
            actFourPanel.select = gameObject.GetComponent<ActFourItem>();
            ItemInfo info = ResInfo.str2item(mallInfo.req);
            // The cost shown is the count parsed from mallInfo.req. The exchange is sent only when
            // the dialog callback confirms (boo). If the checkbox value (check) is also true, the
            // tip kind is recorded through addDiamondsTip.
            DiamondsDialog.show("提示", "本次兑换需要" + info.num + "[-]彩钻(只消耗彩钻)", Data.checkDiamondsTip(DiamondsTip.ActMallExchange), (boo, check) => {
                if (boo) {
                    JsonData data = new JsonData();
                    data["id"] = mallInfo.id;
                    Socket.Send(CMD.ActMall_exchange, data);
                    if (check) {
                        Data.addDiamondsTip(DiamondsTip.ActMallExchange);
                    }
                }
            });
        }
    }

    /// <summary>
    /// 显示充值积分
    /// </summary>
    public void show(ActivityData.ActPayMoreInfo info) {
        _type = 1;
        payMoreInfo = info;
        gameObject.SetActive(true);
        titleTxt.text = string.Format("{0}{1}{2}", "活动期间累计充值满", info.max, "元");
        List<ItemInfo> itemList = ResInfo.str2itemList(info.res);
        // Each reward goes into the box with the same index, so a reward list longer than the
        // grid's box count would index past boxList.
        for (int i=0; i<itemList.Count; i++) {
            boxList[i].show(itemList[i], true);
            boxList[i].gameObject.SetActive(true);
        }
        // Progress turns green once the accumulated amount reaches the target; for example, num
        // 300 and max 300 gives "[00FF00]进度: 300/300".
        countTxt.text = string.Format("{0}{1}{2}{3}{4}", info.num >= info.max ? "[00FF00]" : "[FF0000]", "进度: ", info.num, "/", info.max);
        rechargeBtn.SetActive(info.state == 0);
        getBtn.SetActive(info.state == 1);
        getTxt.SetActive(info.state == 2);
    }

    /// <summary>
    /// 显示单笔充值
    /// </summary>
    public void show(ActivityData.ActPayOnceInfo info) {
        _type = 2;
        payOnceInfo = info;
        gameObject.SetActive(true);
        titleTxt.text = string.Format("{0}{1}{2}", "活动期间单笔充值", info.amount, "元(仅限指定金额)");
        List<ItemInfo> itemList = ResInfo.str2itemList(info.res);
        for (int i=0; i<itemList.Count; i++) {
            boxList[i].show(itemList[i], true);
            boxList[i].gameObject.SetActive(true);
        }
        // A single top-up can be claimed once: state 2 shows red 0/1, and any other state shows
        // green 1/1.
        countTxt.text = string.Format("{0}{1}{2}{3}", info.state == 2 ? "[FF0000]" : "[00FF00]", "剩余次数: ", info.state == 2 ? "0" : "1", "/1");
        rechargeBtn.SetActive(info.state == 0);
        getBtn.SetActive(info.state == 1);
        getTxt.SetActive(info.state == 2);
    }

    /// <summary>
    /// 显示神秘商店
    /// </summary>
    public void show(ActivityData.ActMallInfo info) {
        _type = 3;
        mallInfo = info;
        gameObject.SetActive(true);
        // Mall rows hide the reward grid and use the separate req/res boxes to show the cost and
        // the result.
        Grid.gameObject.SetActive(false);
        mall.gameObject.SetActive(true);
        exNumTxt.gameObject.SetActive(true);
        titleTxt.text = info.desc;
        exNumTxt.text = string.Format("{0}{1}{2}", "已有", info.total, "人兑换");
        ItemInfo reqInfo = ResInfo.str2item(info.req);
        ItemInfo resInfo = ResInfo.str2item(info.res);
        reqBox.show(reqInfo, true);
        resBox.show(resInfo, true);
        // Remaining purchases are max minus num. For example, max 5 and num 2 gives green "限购:
        // 3/5"; at num == max the text turns red and the exchange button is disabled.
        countTxt.text = string.Format("{0}{1}{2}{3}{4}", info.num == info.max ? "[FF0000]" : "[00FF00]", "限购: ", info.max - info.num, "/", info.max);
        rechargeBtn.SetActive(false);
        getBtn.SetActive(false);
        getTxt.SetActive(false);
        exchangeBtn.SetActive(true);
        exchangeBtn.GetComponent<UIButton>().isEnabled = !(info.num == info.max);
        // The discount sprite is the discount value plus "z" (8 gives "8z") and stays hidden when
        // the discount is 0.
        discountSign.gameObject.SetActive(info.discount != 0);
        discountSign.spriteName = string.Format("{0}{1}", info.discount, "z");
    }

    /// <summary>
    /// 显示勇者银行
    /// </summary>
    public void show(ActivityData.ActHeroBankInfo info) {
        _type = 4;
        heroBankInfo = info;
        gameObject.SetActive(true);
        // Day N is shown as the date start_time + (N-1)*86400 seconds, so day 1 is the start day
        // and day 3 is two days later.
        DateTime dateTime = StringUtil.ConvertIntDateTime(Data.activity.actHeroBank.start_time +(info.day -1)*24*3600);
        string str = string.Empty;
        // The ended notice takes precedence over the top-up hint for unmet rows.
        if (Data.activity.actHeroBank.end_time <= Data.role.local_time) {
            str = "(活动已结束)";
        } else if (info.state == 0) {
            str = "(单充198元或以上可领取)";
        }
        titleTxt.text = string.Format("{0}{1}{2}", dateTime.ToString("MM月dd日"), " 可领取", str);
        List<ItemInfo> list = ResInfo.str2itemList(info.res);
        for (int i=0; i<list.Count; i++) {
            boxList[i].show(list[i], true);
            boxList[i].gameObject.SetActive(true);
        }
        rechargeBtn.SetActive(false);
        // The price label shows only while the day is still unmet (state 0).
        priceTxt.gameObject.SetActive(info.state == 0);
        getBtn.SetActive(info.state == 1);
        getTxt.SetActive(info.state == 2);
        countTxt.gameObject.SetActive(false);
        priceTxt.text = info.value.ToString();
    }
}
