/*
 * Shows the current land-war card, the effect totals of the cards used on us and the list of
 * target unions. Opening the panel registers the cardinfo callback and then requests the data. The
 * reply is stored in Data.landWar and drawn by show(). The order of the effect rows comes from the
 * union_war_buff_order setting, read once in Awake. A one-second countdown to the card refresh
 * runs while the panel is open, and OnDisable stops it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class LandWarCardPanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public UILabel flashTxt;
	public UILabel descTxt;
	public UILabel nameTxt;
	public UILabel effectTxt1;
	public UILabel effectTxt2;
	public UILabel effectTxt3;
	public UILabel effectTxt4;
	public UILabel effectTxt5;
	public UISprite cardSign;
	public UISprite signSp;
	public UISprite propertySign;
	public LandWarCardKnightScrollView list;

	private List<UILabel> effectList;
	private List<int> descArr;
	
	public void Awake(){
		UIEventListener.Get(closeBtn).onClick=onClick;
		// Only three effect labels are listed, so union_war_buff_order must name at most three
		// card ids, one per row.
		effectList = new List<UILabel> ();
		effectList.Add(effectTxt1);
		effectList.Add(effectTxt2);
		effectList.Add(effectTxt3);
		descArr = new List<int>();
		setting_info set = (setting_info)Cache.SettingInfo ["union_war_buff_order"];
		string[] temp = StringUtil.Split (set.value, ",");
		for(int i=0;i<temp.Length;i++){
			descArr.Add(Convert.ToInt32(temp[i]));
		}
	}
	
	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
	
	public void OnEnable(){
		Socket.addCallBack (CMD.UnionWar_cardinfo, onInfo);
		Socket.Send (CMD.UnionWar_cardinfo);
	}
	public void OnDisable(){
		Socket.removeCallBack (CMD.UnionWar_cardinfo, onInfo);
		CancelInvoke ();
	}
	
	private void onInfo(JsonData msg){
		Data.landWar.initCardInfo (msg["data"]);
		show ();
	}
	
	public void show(){
		nameTxt.text = Data.landWar.landInfo.card.name;
		descTxt.text = Data.landWar.landInfo.card.desc_1;
		cardSign.spriteName = Data.landWar.landInfo.card.category == 1 ?"badgecard1":"badgecard2";
		propertySign.spriteName = Data.landWar.landInfo.card.category == 1 ?"goodmark":"badmark";
		signSp.spriteName="card"+Data.landWar.landInfo.card.id;

		for(int i=0;i<descArr.Count;i++){
			LandWarData.CardMsg card=null;
			Data.landWar.cardInfo.cardList.TryGetValue(descArr[i],out card);
			// A card with no entry in cardList still gets a row: a new CardMsg holding the cached
			// definition shows its name with the count the new CardMsg starts with.
			if(card==null){
				card=new LandWarData.CardMsg();
				card.card=(union_war_card)Cache.UnionWarCardList[descArr[i]];
				effectList[i].text  = card.card.name+"数量："+card.count;
			}else{
				string color=card.card.category==1?"[00ff00]":"[ff0000]";
				// Only category 1 gets an explicit plus sign; other categories print the number as
				// it is.
				string sign=card.card.category==1?"+":"";
				// The output is (count + relation) * effect_value; for example 2 cards, a relation
				// of 1 and an effect of 5 give 15%.
				int num = card.count*card.card.effect_value+Data.landWar.cardInfo.relation*card.card.effect_value;
				effectList[i].text  = card.card.name+"数量:"+card.count+color+" 积分产出"+sign+num+"%";
			}
		}
		effectTxt4.text = "宿敌/友军合计数量："+Data.landWar.cardInfo.relation;
		effectTxt5.text = "合计效果：我方全体积分获得[00ff00]+"+Data.landWar.cardInfo.add+"%";

		// Old rows are removed before the rows for the new targets are added, and Reposition lays
		// them out afterwards.
		list.removeItems ();
		for(int i=0;i<Data.landWar.cardInfo.targetList.Count;i++){
			LandWarData.CardTarget info = Data.landWar.cardInfo.targetList[i];
			list.addItem(info);
		}
		list.Reposition ();
		showCDtime ();
		InvokeRepeating ("showCDtime", 1, 1);
	}

	private void showCDtime(){
		int residue=Data.landWar.landInfo.card_expire-Data.role.local_time;
		flashTxt.text = "[ff0000]"+StringUtil.timeFormat(residue,false,false)+"[-]后刷新";
	}
}
