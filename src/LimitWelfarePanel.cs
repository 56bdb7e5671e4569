/*
 * Drives the limited-time week card offer. On enable it asks for ActTimeLimit_getinfo; onInfo
 * stores the reply in Data.activity and calls show. show fills the prices, the old-price digit
 * sprites, the return percentage, a countdown and the three LimitWelfareItem rows. buyBtn starts a
 * payment for PayInfo entry 1, and reduceTime ticks each second until the deadline, then disables
 * buying.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class LimitWelfarePanel : BaseMonoBehaviour
{
	public LimitWelfareItem item1;
	public LimitWelfareItem item2;
	public LimitWelfareItem item3;
	
	public UIButton buyBtn;
	public UIButton closeBtn;
	
	public UILabel nowPrice;
	public UILabel descNowPrice;
	public UILabel timeTxt;
	public UILabel returnPercentTxt;
	
	public GameObject getedTxt;
	
	public Transform oldPrice;
	List<UISprite> numList;
	
	setting_info act_first_pay_reward;
	setting_info act_week_card_bonus_price;
	setting_info act_week_card_bonus_old_price;
	setting_info act_week_card_bonus_time;
	
	private int showTime;
	
	public bool canGet;
	
	public void Awake() {
		UIEventListener.Get(this.buyBtn.gameObject).onClick = onClick;
		UIEventListener.Get(this.closeBtn.gameObject).onClick = onClick;
		
		numList = new List<UISprite>();
		// There is one sprite per oldPrice child, and show writes one character of the old price
		// into each.
		for (int i = 0; i < this.oldPrice.childCount; i++) {
			numList.Add(this.oldPrice.GetChild(i).GetComponent<UISprite>());
		}		
	}

	public void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == this.buyBtn.gameObject) {
			pay_info pay = (pay_info)Cache.PayInfo[1];
			// The price is passed multiplied by 100, and the extra string joins the pay id, the
			// login channel and the server id with "|".
			Manager.pay(pay.price*100,pay.name,pay.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id, pay.id + string.Empty,pay);
		}else if (go == this.closeBtn.gameObject) {
			main.hideLimitwelfare();
		}
	}
	
	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack (CMD.ActTimeLimit_getinfo, new GameSocket.SocketCallback (onInfo));
			Socket.addCallBack (CMD.ActTimeLimit_reward, new GameSocket.SocketCallback (onReward));
			Socket.Send(CMD.ActTimeLimit_getinfo);
		}	
	}
	
	public void OnDisable() {
		Socket.removeCallBack (CMD.ActTimeLimit_getinfo, new GameSocket.SocketCallback (onInfo));
		Socket.removeCallBack (CMD.ActTimeLimit_reward, new GameSocket.SocketCallback (onReward));
		// Closing the panel hides the ring marker on the index panel's giftBtn6.
		main.indexPanel.giftBtn6.transform.Find ("ring").gameObject.SetActive (false);
		CancelInvoke ("reduceTime");
	}
	
	private void onInfo(JsonData msg) {
		Data.activity.initActTimeLimit (msg ["data"]);
		show ();
	}
	
	private void onReward(JsonData msg) {
		// The row has already switched to its claimed text on click, so this only resets the
		// role's act_timelimit value to 0.
		Data.role.update ("act_timelimit", 0);		
	}
	
	public void show() {
		this.act_week_card_bonus_time = (setting_info)Cache.SettingInfo ["act_week_card_bonus_time"];
		
		// The setting is in hours; for example, a value of 72 puts the deadline 259200 after
		// reg_time.
		this.showTime = Data.role.reg_time + Convert.ToInt32(this.act_week_card_bonus_time.value) * 3600;
		this.reduceTime ();
		InvokeRepeating ("reduceTime", 1, 1);
		
		this.act_week_card_bonus_price = (setting_info)Cache.SettingInfo ["act_week_card_bonus_price"];
		this.nowPrice.text = "[FFFF00]购买[FFFFFF]￥[FFFF00]" + this.act_week_card_bonus_price.value;
		this.descNowPrice.text = "(仅需" + this.act_week_card_bonus_price.value + "元)";
		
		this.act_week_card_bonus_old_price = (setting_info)Cache.SettingInfo ["act_week_card_bonus_old_price"];
		string str = this.act_week_card_bonus_old_price.value;
		for (int i = 0; i < str.Length; i++) {
			this.numList[i].spriteName = "multiple" + str[i];
		}
		
		this.buyBtn.gameObject.SetActive (Data.activity.actTimeLimit.card == 0);
		this.getedTxt.SetActive (Data.activity.actTimeLimit.card == 1);
		// The ratio is old price over current price, times 100; for example, 300 over 30 gives
		// 1000.
		float templ = (float)Convert.ToDouble (this.act_week_card_bonus_old_price.value) / (float)Convert.ToDouble (this.act_week_card_bonus_price.value) * 100f;
		this.returnPercentTxt.text = "开服限时最低折扣，回报率高达" + templ + "%！";
		
		// The rows read Data.activity.actTimeLimit, so they are filled after initActTimeLimit has
		// run in onInfo.
		this.item1.show (1);
		this.item2.show (2);
		this.item3.show (3);
	}
	
	public void reduceTime() {
		int ok = showTime - Data.role.local_time;
		if (ok >= 0) {
			timeTxt.text = "倒计时:" + StringUtil.timeFormat (ok,true,true);
		} else {
			// Past the deadline the label shows zeros, buying is turned off and the timer stops.
			this.timeTxt.text = "00:00:00";
			this.buyBtn.isEnabled = false;
			CancelInvoke("reduceTime");
		}
	}
}
