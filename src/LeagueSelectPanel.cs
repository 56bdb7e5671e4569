/*
 * Screen for a player without a league. It previews the join rewards from the league_select_res
 * setting. The auto button joins a random league by sending id 0, and btn1 to btn3 join a specific
 * league after a confirm dialog. The League_join reply stores the assigned id in
 * Data.role.league_id. isRandom, set when the request is sent, decides whether the reply shows the
 * success panel for that league or goes straight to the league panel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class LeagueSelectPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject autoBtn;

	public LeagueSuccessPanel success;

	public UIGrid grid;
	public ItemBox itembox1;
	public ItemBox itembox2;
	public ItemBox itembox3;
	public ItemBox itembox4;
	public ItemBox itembox5;
	public ItemBox itembox6;
	private ArrayList itemList;
	private bool isRandom;

	private void Awake() {
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(btn1).onClick = onClick;
		UIEventListener.Get(btn2).onClick = onClick;
		UIEventListener.Get(btn3).onClick = onClick;
		UIEventListener.Get(autoBtn).onClick = onClick;
		itemList = new ArrayList(){itembox1, itembox2, itembox3, itembox4, itembox5, itembox6};
	}

	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.League_join, onJoinBack);
			show();
		}
	}
	
	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.League_join, onJoinBack);
		}
	}

	private void onJoinBack(JsonData msg) {
		int id = (int)msg["data"]["id"];
		Data.role.league_id = id;
		if (isRandom) {
			league_info info = Cache.LeagueInfoList[id] as league_info;
			this.success.show(info);
		} else {
			main.showLeaguePanel();
		}
	}

	public void show() {
		gameObject.SetActive(true);
		setting_info setting = Cache.SettingInfo["league_select_res"] as setting_info;
		for (int i = 0; i < itemList.Count; i++) {
			ItemBox item = (ItemBox)itemList[i];
			item.gameObject.SetActive(false);
		}
		// Each reward parsed from the setting gets one of the six item boxes in order, and the
		// boxes left over stay hidden.
		List<ItemInfo> items = ResInfo.str2itemList(setting.value);
		for (int i = 0; i < items.Count; i++) {
			ItemBox item = (ItemBox)itemList[i];
			item.show(items[i], true);
			item.gameObject.SetActive(true);
		}
		grid.Reposition();
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (backBtn == go) {
			main.showIndexPanel();
		} else if (autoBtn == go) {
			JsonData valueContainer = new JsonData();
			valueContainer["id"] = 0;
			Socket.Send(CMD.League_join, valueContainer);
			isRandom = true;
		} else {
			// The league id comes from the button name after its 3-character prefix, so "btn2"
			// gives 2, which keys LeagueInfoList.
			int id = Convert.ToInt32(go.name.Substring(3));
			league_info info = Cache.LeagueInfoList[id] as league_info;
			// isRandom is cleared and the join sent only when the player confirms giving up the
			// random reward; declining sends nothing.
			Dialog.show(string.Empty, "是否放弃占卜，直接加入" + info.name +"？\n[ff0000](直接加入将无法或者占卜奖励哦)[-]", delegate(bool yes) {
				if (yes) {
					isRandom = false;
					JsonData valueContainer = new JsonData();
					valueContainer["id"] = id;
					Socket.Send(CMD.League_join, valueContainer);
				}
			});
		}
	}
}
