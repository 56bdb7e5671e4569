/*
 * Shows one target union in the card panel's list: its names, the buff and debuff counts it used
 * on us, and the cards currently on it. A countdown to the next card refresh is shown once a
 * second. The countdown and the use button take turns, depending on whether a card has already
 * been used. Pressing the button sends this target's id with the use-card command.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class LandWarCardKnightItem : BaseMonoBehaviour {
	public UILabel shortNameTxt;
	public UILabel heroNameTxt;
	public UILabel stateTxt;
	public UILabel flashTxt;
	public GameObject useBtn;


	private LandWarData.CardTarget info;
	public void show(LandWarData.CardTarget value){
		info = value;
		gameObject.SetActive (true);
		shortNameTxt.text = info.short_name;
		heroNameTxt.text = "["+info.league+"]"+info.name;
		string cardState="";
		// cards maps card id to count, both read through ToString, so keys and values may arrive
		// as strings or numbers; a null map leaves the state line empty.
		System.Collections.IDictionary infoList = value.cards;
		if(infoList != null){
			System.Collections.IDictionaryEnumerator idic= infoList.GetEnumerator();
			while(idic.MoveNext()){
				int cardId = Convert.ToInt32(idic.Key.ToString());
				int cardCount = Convert.ToInt32(idic.Value.ToString());
				union_war_card card=(union_war_card)Cache.UnionWarCardList[cardId];
				string color=card.category==1?"ffff00":"ffffff";
				// Each entry adds "name[colour]xN[-] ", with yellow for category 1 and white
				// otherwise, for example "Name[ffff00]x2[-] ".
				cardState+=card.name+"["+color+"]x"+cardCount+"[-] ";
			}
		}
		stateTxt.text = "对我们使用了：[00ff00]正面卡x"+info.buff+"[-]  [ff0000]负面卡x"+info.debuff+"\n[-]当前状态："+cardState;
		showCDtime ();
		// Assigning onClick rather than adding to it means a repeated show() keeps a single
		// handler.
		UIEventListener.Get (useBtn).onClick = onUseClick;
		InvokeRepeating ("showCDtime", 1, 1);
	}

	private void onUseClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		JsonData data=new JsonData();
		data["id"]=info.id;
		Socket.Send(CMD.UnionWar_usecard,data);
	}
	
	private void showCDtime(){
		// residue is the number of seconds left until card_expire in the role's local clock.
		int residue=Data.landWar.landInfo.card_expire-Data.role.local_time;
		flashTxt.text = "[ff0000]"+StringUtil.timeFormat(residue,false,false)+"[-]后刷新";
		// The refresh label and the use button are opposites: card_used 0 shows only the button,
		// any other value shows only the countdown.
		flashTxt.gameObject.SetActive (Data.landWar.landInfo.card_used != 0);
		useBtn.gameObject.SetActive (Data.landWar.landInfo.card_used == 0);
	}


}
