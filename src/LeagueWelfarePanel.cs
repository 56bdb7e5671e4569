/*
 * Prayer panel for the league's luck goddess. OnEnable listens for the League_pray reply, binds
 * changes to league_medal to showMedal, and hides bg; OnDisable undoes all three. okBtn sends
 * League_pray. The reply reloads Data.league, may pop up a crit label, and then calls show. show
 * renders the free count or the next cost, the gift level, and that level's reward items.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;

public class LeagueWelfarePanel : BaseMonoBehaviour {
	public GameObject returnBtn;
	public UIButton okBtn;

	public UILabel countTxt;
	public UILabel levelTxt;
	public UILabel resTxt;
    public UILabel showTxt;
	public ItemBox itembox1,itembox2,itembox3,itembox4,itembox5,itembox6;
	public UIGrid grid;
	private ArrayList itemList;

	public GameObject bg;
	
	void Awake(){
		UIEventListener.Get(returnBtn).onClick=onClick;
		UIEventListener.Get(okBtn.gameObject).onClick=onClick;
		
		itemList = new ArrayList{itembox1,itembox2,itembox3,itembox4,itembox5,itembox6};
	}

	
	public void OnEnable() {
		if(Socket) {
			Socket.addCallBack(CMD.League_pray,onInfo);
			Data.role.bind("league_medal",showMedal);
		}
		
		bg.SetActive(false);
	}

	public void OnDisable() {
		if(Socket) {
			Socket.removeCallBack(CMD.League_pray,onInfo);
			Data.role.unbind("league_medal",showMedal);
		}
		bg.SetActive(true);
	}
	
	protected void onInfo(JsonData msg) {
		Data.league.initData(msg["data"]);

        // A crit above 1 shows "x" plus the crit value. The label scales from 10 down to 1 over
        // 0.15 seconds, then hides after a delayed call of 2.
        int crit = Convert.ToInt32(msg["data"]["crit"].ToString());
        if (crit > 1)
        {
            showTxt.gameObject.SetActive(true);
            showTxt.text = "暴击奖励 x" + crit;

            TweenScale scaleTwn = MovieUtils.getComponent<TweenScale>(showTxt.gameObject);
            scaleTwn.delay = 0f;
            scaleTwn.duration = 0.15f;
            scaleTwn.from = new Vector2(10, 10);
            scaleTwn.to = new Vector2(1, 1);
            scaleTwn.ignoreTimeScale = false;
            scaleTwn.ResetToBeginning();
            scaleTwn.PlayForward();
            // Clearing first keeps repeated prayers from stacking extra hide callbacks.
            scaleTwn.onFinished.Clear();
            EventDelegate.Add(scaleTwn.onFinished, delegate
            {
                MovieUtils.delayCall(showTxt.gameObject, 2, () =>
                {
                    showTxt.gameObject.SetActive(false);
                });
            });
        }
		show();
	}
	
	/// <summary>
	/// The bound value is ignored; the label always reads the current Data.role.league_medal.
	/// </summary>
	void showMedal(object value){
		resTxt.text = "国家勋章：[00ff00]" + StringUtil.formatCount(Data.role.league_medal)+"[-]";
	}
	
	public void show(){
		gameObject.SetActive(true);
	
		// A positive pray_num is the number of free prayers left. Zero or below counts paid
		// prayers already used.
		if(Data.league.pray_num > 0) {
			countTxt.text = "今日免费次数：" + Data.league.pray_num + "次";
		}else {
			// For example, pray_num -2 gives usenum 3 and reads LeagueGiftPayList[3]. If that
			// entry is null, it falls back to entry 2.
			int usenum = Mathf.Abs(Data.league.pray_num) + 1;
			league_gift_pay payInfo= ((league_gift_pay)Cache.LeagueGiftPayList[usenum]);
			if(payInfo == null) {
				payInfo = ((league_gift_pay)Cache.LeagueGiftPayList[usenum-1]);
			}
			
			ItemInfo itemInfo = ResInfo.str2item(payInfo.req);
			string color = "00ff00";
			// The cost turns red when the player holds fewer medals than the prayer needs.
			if(Data.role.league_medal<itemInfo.num) {
				color = "ff0000";
			}
			countTxt.text = "下次祈祷消耗"+itemInfo.baseInfo.name+"：[" +color+"]"+itemInfo.num+"[-]";
		}

        string prefix = "Lv.";
        if (GlobalTools.isBanshu)
        {
            prefix = "等级.";
        }
		levelTxt.text = "幸运女神等级："+prefix+Data.league.gift_level;

		// The rewards come from the LeagueGiftList entry for the current gift level.
		league_gift gift = ((league_gift)Cache.LeagueGiftList[Data.league.gift_level]);
		for(int i=0;i<itemList.Count;i++) {
			ItemBox box = (ItemBox)itemList[i];
			box.gameObject.SetActive(false);
		}
		List<ItemInfo> itemInfo_list = ResInfo.str2itemList(gift.res);
		for(int i=0;i<itemInfo_list.Count;i++) {
			ItemBox box = (ItemBox)itemList[i];
			box.show(itemInfo_list[i],true);
			box.gameObject.SetActive(true);
		}
		grid.Reposition();
		// With no free prayers left, league_pray on the role data is reset to 0.
		if(Data.league.pray_num<=0) {
			Data.role.league_pray = 0;
		}
	}
	
	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(returnBtn == go){
			gameObject.SetActive(false);
		}else if(okBtn.gameObject == go){
			Socket.Send(CMD.League_pray);
		}
	}
}
