/*
 * Lets the player pick how many double-mining purchases to buy in steps of 10 and sends the count
 * to the server. Holding the add or reduce button repeats a step every 0.05 s through
 * InvokeRepeating, and each step reads the current value back from countTxt. The upper limit is
 * set by show() from the role's gold and tickets, so show() must run before stepping up. The
 * server reply to the buy command closes the panel, and that callback is only registered while the
 * panel is enabled.
 */
using UnityEngine;
using System;
using LitJson;

public class LandWarBuyPanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public UILabel descTxt;
	public UILabel countTxt;
	public GameObject addBtn;
	public GameObject reduceBtn;
	public GameObject okBtn;
	public GameObject cancelBtn;
	private int count;
	private int maxCount;
	private long prize;
	
	private int itemNum;
	
	private const int min = 1;
	
	public void Awake(){
		UIEventListener.Get(closeBtn).onClick=onClick;
		UIEventListener.Get(okBtn).onClick=onClick;
		UIEventListener.Get(cancelBtn).onClick=onClick;
		
		UIEventListener.Get(addBtn).onPress=onPress;
		UIEventListener.Get(reduceBtn).onPress=onPress;


		// count is the floor of the selection (10); reduceNum never goes below it.
		count = 10;
		countTxt.text = count + "";
		setting_info set = (setting_info)Cache.SettingInfo ["union_war_double_req"];
		// prize is the cost of one unit, read from the union_war_double_req setting; showDescTxt
		// multiplies it by the chosen count.
		prize = ResInfo.str2info (set.value).num;
	}
	
	private void onPress(GameObject go,bool ispress){
		if(reduceBtn==go){
			if(ispress){
				InvokeRepeating("reduceNum",0.05f,0.05f);
			}else{
				// CancelInvoke with no argument stops every pending Invoke on this behaviour, so
				// releasing either button ends whichever repeat is running.
				CancelInvoke();
			}
		}else if(addBtn==go){
			if(ispress){
				InvokeRepeating("addNum",0.05f,0.05f);
			}else{
				CancelInvoke();
			}
		}
	}

	private void addNum(){
		int num = Convert.ToInt32 (countTxt.text);
		// A step is taken only if the whole 10 still fits: with maxCount 35, 30 stays 30 because
		// 40 would exceed it.
		if(num+10<=maxCount){
			num+= 10;
			countTxt.text = num + "";
			showDescTxt(num);
		}
	}
	
	private void reduceNum(){
		int num = Convert.ToInt32 (countTxt.text);
		// Values above the floor drop by 10 (30 becomes 20); at or below the floor the value is
		// set back to 10.
		if(num>count){
			num-= 10;
			countTxt.text = num + "";
		}else{
			num = count;
			countTxt.text = num + "";
		}
		showDescTxt(num);
	}
	
	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (closeBtn == go) {
			gameObject.SetActive(false);
		} else if (go == cancelBtn) {
			gameObject.SetActive(false);
		} else if (go == okBtn) {
			JsonData data=new JsonData();
			// The count is sent as the label's text, so what the server gets is exactly what is
			// displayed.
			data["num"]=countTxt.text;
			Socket.Send(CMD.UnionWar_buyspeed,data);
		}
	}

	private void showDescTxt(int value){
		descTxt.text="是否购买双倍采矿，购买"+value+"个需要花费[00FF00]"+value*prize+"[-]彩钻(优先消耗钻石)";
	}
	
	public void OnEnable(){
		Socket.addCallBack (CMD.UnionWar_buyspeed, onInfo);
		// Each opening starts again from 10 and rewrites the cost line to match.
		countTxt.text = 10 + "";
		showDescTxt (10);
	}
	public void OnDisable(){
		Socket.removeCallBack (CMD.UnionWar_buyspeed, onInfo);
	}
	
	private void onInfo(JsonData msg){
		gameObject.SetActive (false);
	}
	
	public void show(){
		// maxCount is the floor of (gold + ticket) / 10, for example 125 + 30 gives 15.
		maxCount=Mathf.FloorToInt((Data.role.gold+Data.role.ticket)/10f);
		gameObject.SetActive (true);
	}
}
