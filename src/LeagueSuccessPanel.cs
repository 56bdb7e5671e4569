/*
 * Shows a welcome panel after the player joins a league. It fills in the league name, an icon
 * sprite named "icon" plus the league id, and the reward items parsed from the league_select_res
 * setting. Either button hides the panel and opens the main league panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class LeagueSuccessPanel : BaseMonoBehaviour {
	public GameObject backBtn;
	public GameObject okBtn;
	public UISprite icon;
	public UILabel descTxt;
	public ItemBox item1,item2,item3,item4,item5,item6;
	public UIGrid grid;
	private ArrayList itemList;
	
	private setting_info league_select_res;
	void Awake(){
		UIEventListener.Get(backBtn).onClick=onClick;
		UIEventListener.Get(okBtn).onClick=onClick;
	}
	
	public void OnEnable() {
		if(Socket) {
		}
	}
	
	public void OnDisable() {
		if(Socket) {
		}
	}
	
	void onJoinBack(JsonData msg){
	}

	public void show(league_info info){
		gameObject.SetActive(true);
		
		descTxt.text= "欢迎加入"+info.name+string.Empty;
		icon.spriteName = "icon"+info.id;
		
		// The six boxes are wrapped in a list on first show so they can be indexed.
		if(itemList==null) {
			itemList = new ArrayList {item1,item2,item3,item4,item5,item6};
		}
		
		// Every box is hidden first so boxes from an earlier show do not stay visible.
		for(int i=0;i<itemList.Count;i++) {
			ItemBox box = (ItemBox)itemList[i];
			box.gameObject.SetActive(false);
		}
		// The setting is looked up once and then kept for later shows.
		if(league_select_res == null) {
			league_select_res = (setting_info) Cache.SettingInfo["league_select_res"];
		}
		List<ItemInfo> itemInfo_list = ResInfo.str2itemList(league_select_res.value);
		// The loop indexes into the six boxes, so the setting must hold at most six items.
		for(int i=0;i<itemInfo_list.Count;i++) {
			ItemBox box = (ItemBox)itemList[i];
			box.show(itemInfo_list[i],true);
			box.gameObject.SetActive(true);
		}
		grid.Reposition();
	}
	
	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
		
		main.showLeaguePanel();
	}
}
