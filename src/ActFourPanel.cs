/*
 * Hosts one of four activity kinds chosen by _type: cumulative top-up, single top-up, mysterious
 * merchant or hero bank. _type must be set before the panel is enabled, because OnEnable and
 * OnDisable add and remove the handler pair for that type. show(type) sends the matching info
 * request. The info handler stores the reply in Data.activity, and showInfo rebuilds the header,
 * the scroll list of ActFourItem rows and the countdown. Reward and exchange replies change only
 * the row held in select, which ActFourItem sets before sending.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 四章活动
/// </summary>
public class ActFourPanel : BaseMonoBehaviour {
    public UILabel titleTxt;
    public UILabel descTxt;
    public UILabel timeTxt1;
    public UILabel timeTxt2;
    public UILabel cdTxt;
    public UITexture charaterTex;
    public GameObject closeBtn;
    public GameObject rechargeBtn;
    public ActFourScrollView scrollView;
    public GameObject bank;

    /// <summary>
    /// The row whose claim or exchange is waiting for a reply; it is set by ActFourItem.onClick and
    /// read by the reward and exchange handlers.
    /// </summary>
    public ActFourItem select;
    /// <summary>
    /// The value must stay the same from enable to disable; otherwise OnDisable removes a different
    /// handler pair than OnEnable added, and the first pair stays registered.
    /// </summary>
    public int _type;

    public void Awake() {
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(rechargeBtn).onClick = onClick;
    }

    /// <summary>
    /// 界面按钮处理
    /// </summary>
    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            main.hideActFourPanel();
            main.showIndexPanel();
        } else if (go == rechargeBtn) {
            main.hideActFourPanel();
            main.showRechargePanel();
        }
    }

    public void OnEnable() {
        if (Socket) {
            // Only the pair for the current type is registered, so replies for the other
            // activities are ignored while this panel is open.
            if (_type == 1) {
                Socket.addCallBack(CMD.ActPayMore_getinfo, onPayMoreInfo);
                Socket.addCallBack(CMD.ActPayMore_reward, onPayMoreReward);
            } else if (_type == 2) {
                Socket.addCallBack(CMD.ActPayOnce_getinfo, onPayOnceInfo);
                Socket.addCallBack(CMD.ActPayOnce_reward, onPayOnceReward);
            } else if (_type == 3) {
                Socket.addCallBack(CMD.ActMall_getinfo, onMallInfo);
                Socket.addCallBack(CMD.ActMall_exchange, onMallExchange);
            } else if (_type == 4) {
                Socket.addCallBack(CMD.ActHeroBank_getinfo, onHeroBankInfo);
                Socket.addCallBack(CMD.ActHeroBank_reward, onHeroBankReward);
            }
        }
    }

    public void OnDisable() {
        if (Socket) {
            if (_type == 1) {
                Socket.removeCallBack(CMD.ActPayMore_getinfo, onPayMoreInfo);
                Socket.removeCallBack(CMD.ActPayMore_reward, onPayMoreReward);
            } else if (_type == 2) {
                Socket.removeCallBack(CMD.ActPayOnce_getinfo, onPayOnceInfo);
                Socket.removeCallBack(CMD.ActPayOnce_reward, onPayOnceReward);
            } else if (_type == 3) {
                Socket.removeCallBack(CMD.ActMall_getinfo, onMallInfo);
                Socket.removeCallBack(CMD.ActMall_exchange, onMallExchange);
            } else if (_type == 4) {
                Socket.removeCallBack(CMD.ActHeroBank_getinfo, onHeroBankInfo);
                Socket.removeCallBack(CMD.ActHeroBank_reward, onHeroBankReward);
            }
        }
    }

    /// <summary>
    /// 充值回馈服务端返回信息处理
    /// </summary>
    private void onPayMoreInfo(JsonData msg) {
        Data.activity.initActPayMore(msg["data"]);
        showInfo();
    }

    /// <summary>
    /// 单笔充值服务端返回信息处理
    /// </summary>
    private void onPayOnceInfo(JsonData msg) {
        Data.activity.initActPayOnce(msg["data"]);
        showInfo();
    }

    /// <summary>
    /// 神秘商人服务端返回信息处理
    /// </summary>
    private void onMallInfo(JsonData msg) {
        Data.activity.initActMall(msg["data"]);
        showInfo();
    }

    /// <summary>
    /// 勇者银行服务端返回信息处理
    /// </summary>
    private void onHeroBankInfo(JsonData msg) {
        Data.activity.initActHeroBank(msg["data"]);
        showInfo();
    }

    /// <summary>
    /// 充值回馈领取服务端返回信息处理
    /// </summary>
    private void onPayMoreReward(JsonData msg) {
        // Marks the row as claimed locally without asking for new info; state 2 matches what show
        // would display for a claimed row.
        select.payMoreInfo.state = 2;
        select.getBtn.SetActive(false);
        select.getTxt.SetActive(true);
    }

    /// <summary>
    /// 单笔充值领取服务端返回信息处理
    /// </summary>
    private void onPayOnceReward(JsonData msg) {
        select.payOnceInfo.state = 2;
        select.getBtn.SetActive(false);
        select.getTxt.SetActive(true);
        // Fixed text that matches the claimed state, since a single top-up can be claimed only
        // once.
        select.countTxt.text = "[FF0000]剩余次数0/1";
    }

    /// <summary>
    /// 勇者银行领取服务端返回信息处理
    /// </summary>
    private void onHeroBankReward(JsonData msg) {
        select.heroBankInfo.state = 2;
        select.getBtn.SetActive(false);
        select.getTxt.SetActive(true);
    }

    /// <summary>
    /// 神秘商人兑换服务端返回信息处理
    /// </summary>
    private void onMallExchange(JsonData msg) {
        // The reply's count replaces the used count, and the remaining amount is max minus count.
        // For example, max 3 and count 3 gives red "限购: 0/3" and disables the exchange button.
        int count = (int)msg["data"]["count"];
        select.mallInfo.num = count;
        select.countTxt.text = string.Format("{0}{1}{2}{3}{4}", select.mallInfo.num == select.mallInfo.max ? "[FF0000]" : "[00FF00]", "限购: ", select.mallInfo.max - select.mallInfo.num, "/", select.mallInfo.max);
        select.exchangeBtn.GetComponent<UIButton>().isEnabled = !(select.mallInfo.num == select.mallInfo.max);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void show(int type) {
        // Picks the request by the argument alone; the reply is handled only if the panel is
        // enabled with a matching _type, because the handlers were registered by _type.
        if (type == 1) {
            Socket.Send(CMD.ActPayMore_getinfo);
        } else if (type == 2) {
            Socket.Send(CMD.ActPayOnce_getinfo);
        } else if (type == 3) {
            Socket.Send(CMD.ActMall_getinfo);
        } else if (type == 4) {
            Socket.Send(CMD.ActHeroBank_getinfo);
        }
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    private void showInfo() {
        // The character texture name is built from the type; for example, type 3 loads "npc3x".
        Res.showUIbgTexture(charaterTex, string.Format("{0}{1}{2}", "npc", _type, "x"));
        charaterTex.MakePixelPerfect();
        if (_type == 1) {
            showActPayMore();
        } else if (_type == 2) {
            showActPayOnce();
        } else if (_type == 3) {
            showActMall();
        } else if (_type == 4) {
            showActHeroBank();
        }

        // Every info reply reaches this point, so the existing countdown is cancelled before a new
        // one starts, which keeps only one repeating timer.
        CancelInvoke("reduceTime");
        reduceTime();
        InvokeRepeating("reduceTime", 1, 1);
    }

    /// <summary>
    /// 显示充值回馈活动
    /// </summary>
    private void showActPayMore() {
        titleTxt.text = "充值返利";
        descTxt.text = "活动期间,累积充值达到目标额度就可以获得大量的奖励^o^";
        System.DateTime startDateTime = StringUtil.ConvertIntDateTime(Data.activity.actPayMore.start_time);
        System.DateTime endDateTime = StringUtil.ConvertIntDateTime(Data.activity.actPayMore.end_time);
        timeTxt1.text = string.Format("{0}{1}", "活动开始时间：", startDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        timeTxt2.text = string.Format("{0}{1}", "活动结束时间：", endDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        // Old rows are removed before the current list is added, so a refresh does not duplicate
        // entries.
        scrollView.removeItems();
        for (int i=0; i<Data.activity.actPayMore.payMoreList.Count; i++) {
            scrollView.addItem(Data.activity.actPayMore.payMoreList[i]);
        }
        scrollView.Reposition();
    }

    /// <summary>
    /// 显示单笔充值活动
    /// </summary>
    private void showActPayOnce() {
        titleTxt.text = "单充馈赠";
        descTxt.text = "活动期间,单笔充值[FFFF00]指定金额[-]就可以获得超高额价值的奖励哟(^o^)";
        System.DateTime startDateTime = StringUtil.ConvertIntDateTime(Data.activity.actPayOnce.start_time);
        System.DateTime endDateTime = StringUtil.ConvertIntDateTime(Data.activity.actPayOnce.end_time);
        timeTxt1.text = string.Format("{0}{1}", "活动开始时间：", startDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        timeTxt2.text = string.Format("{0}{1}", "活动结束时间：", endDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        scrollView.removeItems();
        for (int i=0; i<Data.activity.actPayOnce.payOnceList.Count; i++) {
            scrollView.addItem(Data.activity.actPayOnce.payOnceList[i]);
        }
        scrollView.Reposition();
    }

    /// <summary>
    /// 显示神秘商店活动
    /// </summary>
    private void showActMall() {
        titleTxt.text = "神秘商人";
        descTxt.text = "不定期出现的神秘商人,不知道下次出现是什么时候呢>.<有什么需要的就加紧兑换吧w-w";
        System.DateTime startDateTime = StringUtil.ConvertIntDateTime(Data.activity.actMall.start_time);
        System.DateTime endDateTime = StringUtil.ConvertIntDateTime(Data.activity.actMall.end_time);
        timeTxt1.text = string.Format("{0}{1}", "活动开始时间：", startDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        timeTxt2.text = string.Format("{0}{1}", "活动结束时间：", endDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        scrollView.removeItems();
        for (int i=0; i<Data.activity.actMall.actMallList.Count; i++) {
            scrollView.addItem(Data.activity.actMall.actMallList[i]);
        }
        scrollView.Reposition();
    }

    /// <summary>
    /// 显示勇者银行
    /// </summary>
    private void showActHeroBank() {
        // Only the hero bank mode turns on the bank object and the recharge button here; the other
        // modes leave them as they are.
        bank.SetActive(true);
        rechargeBtn.SetActive(true);
        descTxt.text = "1,单笔充值[FFFF00]198元或以上[-]档次,即可领取该奖励\n2,活动期间内任意时间充值满足条件可补领所有奖励,活动截止后则无法领取";
        titleTxt.text = "勇者银行";
        System.DateTime startDateTime = StringUtil.ConvertIntDateTime(Data.activity.actHeroBank.start_time);
        System.DateTime endDateTime = StringUtil.ConvertIntDateTime(Data.activity.actHeroBank.end_time);
        timeTxt1.text = string.Format("{0}{1}", "活动开始时间：", startDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        timeTxt2.text = string.Format("{0}{1}", "活动结束时间：", endDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        scrollView.removeItems();
        for (int i=0; i<Data.activity.actHeroBank.heroBankList.Count; i++) {
            scrollView.addItem(Data.activity.actHeroBank.heroBankList[i]);
        }
        scrollView.Reposition();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void reduceTime() {
        // If _type is not 1 to 4, time stays 0 and the label shows a red zero countdown.
        int time = 0;
        if (_type == 1) {
            time = Data.activity.actPayMore.end_time - Data.role.local_time;
        } else if (_type == 2) {
            time = Data.activity.actPayOnce.end_time - Data.role.local_time;
        } else if (_type == 3) {
            time = Data.activity.actMall.end_time - Data.role.local_time;
        } else if (_type == 4) {
            time = Data.activity.actHeroBank.end_time - Data.role.local_time;
        }
        // More than 86400 seconds shows plain text and 0 to 86400 shows red. Below 0 the ended
        // notice appears and the timer stops, while rewards can still be claimed through the rows.
        if (time > 24 * 60 * 60) {
            cdTxt.text = string.Format("{0}{1}", "结束倒计时:", StringUtil.timeFormat(time, true, true));
        } else if (time <= 24 * 60 * 60 && time >= 0) {
            cdTxt.text = string.Format("{0}{1}", "结束倒计时:[FF0000]", StringUtil.timeFormat(time, true, true));
        } else {
            cdTxt.text = "[FF0000]活动已截止, 只能进行领奖操作";
            CancelInvoke("reduceTime");
        }
    }
}
