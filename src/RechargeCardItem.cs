/*
 * One card in a VIP card list. show(pay_info) finds the child widgets and fills the offer: instant
 * and daily amounts, privilege count, duration and price. showData switches to owned state with
 * remaining days and a daily-claim button. A click pays for the card while no owned data is set,
 * else requests the daily gift.
 */
using LitJson;
using UnityEngine;

public class RechargeCardItem : BaseMonoBehaviour
{
    UILabel getTxt1;           //今日返利
    UILabel getTxt2;           //可领取
    UILabel desc2Txt;          //拥有特权
    UILabel desc3Txt;          //有效天数
    UILabel remainTxt;         //剩余
    UILabel descTxt;           //内容
    UILabel receivedTxt;       //已经领取
    UIButton buyBtn;
    pay_info _dinfo;
    /// <summary>
    /// Null while the card is not owned. onClick uses that to choose between paying and claiming.
    /// </summary>
    ActivityData.VipCard _info;

    void init()
    {
        getTxt1 = transform.FindChild("desc1Txt/getTxt1").GetComponent<UILabel>();
        getTxt2 = transform.FindChild("desc1Txt/getTxt2").GetComponent<UILabel>();
        desc2Txt = transform.FindChild("desc2Txt").GetComponent<UILabel>();
        desc3Txt = transform.FindChild("desc3Txt").GetComponent<UILabel>();
        remainTxt = transform.FindChild("remainTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("buyBtn/descTxt").GetComponent<UILabel>();
        receivedTxt = transform.FindChild("receivedTxt").GetComponent<UILabel>();
        buyBtn = transform.FindChild("buyBtn").GetComponent<UIButton>();
        UIEventListener.Get(buyBtn.gameObject).onClick = onClick;
    }

    public void show(pay_info info)
    {
        // Runs on every show call, finding the children and assigning the click listener. showData
        // uses those fields, so show must run first.
        init();
        _dinfo = info;
        getTxt1.text = _dinfo.gold_now.ToString();
        getTxt2.text = _dinfo.gold_day.ToString();
        vip vipInfo = (vip)Cache.VipList[_dinfo.id];
        desc2Txt.text = "拥有" + vipInfo.vip_num + "项特权";
        // Zero days means a permanent card, shown without a day count.
        if (_dinfo.days != 0)
        {
            desc3Txt.text = "有效期" + _dinfo.days + "天";
        }
        else
        {
            desc3Txt.text = "终身永久有效";
        }
        desc3Txt.gameObject.SetActive(true);
        remainTxt.text = "剩余" + _dinfo.days + "天";
        descTxt.text = "￥ [FFFF00]" + _dinfo.price + "[-]";
        receivedTxt.gameObject.SetActive(false);
    }

    /// <summary>
    /// A null info leaves the offer view from show as it is, only clearing _info.
    /// </summary>
    public void showData(ActivityData.VipCard info)
    {
        _info = info;
        if (info != null)
        {
            desc3Txt.gameObject.SetActive(false);
            remainTxt.gameObject.SetActive(true);
            // The received mark shows unless daily is 1. At 1 the button becomes a claim button;
            // any other value hides it.
            receivedTxt.gameObject.SetActive(info.daily != 1);
            // Expire 0 is shown as permanent, like days 0 in show.
            if (info.expire == 0)
            {
                remainTxt.text = "[00ff00]终身永久有效[-]";
            }
            else
            {
                remainTxt.text = "剩余：[00ff00]" + info.expire + "[-]天";
            }

            receivedTxt.gameObject.SetActive(info.daily != 1);
            if (info.daily == 1)
            {
                descTxt.text = "领取";
                buyBtn.gameObject.SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(false);
            }
        }
    }



    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (_info == null)
        {
            // Same pay call as the luck-card draw: price times 100 and an order string of id,
            // channel and server id.
            Manager.pay(_dinfo.price * 100, _dinfo.name, _dinfo.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id, _dinfo.id + string.Empty, _dinfo);
        }
        else
        {
            JsonData data = new JsonData();
            // The claim names the card by its VipCard id.
            data["id"] = _info.id;
            Socket.Send(CMD.Vip_dailyGift, data, null);
        }
    }
}
