/*
 * Picks the members for the union tournament, one weapon type at a time. On enable it asks the
 * server for the racer list, and the reply fills Data.knightDuel and lists type 1. The five
 * toggles switch the list to types 1 to 5, each capped by a per-type maximum read from settings in
 * Awake. Each row's tap updates the shared selection in Data.knightDuel and calls showCount back.
 * OK sends the chosen uids and closes the panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class KnightDuelMemberPanel : BaseMonoBehaviour
{
	public GameObject returnBtn;
	public GameObject okBtn;
	public UILabel selectTxt;
	public UILabel majorTxt;
	public UILabel descTxt;
	public UIToggle btn1;
	public UIToggle btn2;
	public UIToggle btn3;
	public UIToggle btn4;
	public UIToggle btn5;
	public KnightDuelMemberScrollView list;
	/// <summary>
	/// Maps each weapon type to the most members of that type that may be chosen.
	/// </summary>
	private Dictionary<int,int> typeMaxList;
	
	public void Awake()
	{
		UIEventListener.Get(returnBtn).onClick=onClick;
		UIEventListener.Get(btn1.gameObject).onClick=onClick;
		UIEventListener.Get(btn2.gameObject).onClick=onClick;
		UIEventListener.Get(btn3.gameObject).onClick=onClick;
		UIEventListener.Get(btn4.gameObject).onClick=onClick;
		UIEventListener.Get(btn5.gameObject).onClick=onClick;
		UIEventListener.Get(okBtn).onClick=onClick;
		typeMaxList=new Dictionary<int, int>();
		setting_info info=(setting_info)Cache.SettingInfo["union_tournament_weapon_max"];
		// The setting is read as type:max pairs separated by semicolons, so 1:3;2:4 gives {1:3,
		// 2:4}. A repeated type makes Add throw, and a malformed pair fails the conversion.
		string[] arr=StringUtil.Split(info.value,";");
		for(int i=0;i<arr.Length;i++)
		{
			string[] arr2=StringUtil.Split(arr[i],":");
			typeMaxList.Add(Convert.ToInt32(arr2[0]),Convert.ToInt32(arr2[1]));
		}
		descTxt.text=Manager.Language.GetString("union_tournament_select_des",string.Empty);
	}
	
	public void OnEnable()
	{
		if(Socket!=null)
		{
			// The callback is registered before the request is sent, and OnDisable removes it, so
			// a closed panel no longer handles list replies.
			Socket.addCallBack(CMD.UnionRace_getlist,onListBack);
			Socket.Send(CMD.UnionRace_getlist,null,null);
		}
	}
	
	public void OnDisable()
	{
		if(Socket!=null)
		{
			Socket.removeCallBack(CMD.UnionRace_getlist,onListBack);
		}
	}
	
	public void onListBack(JsonData msg)
	{
		Data.knightDuel.initRaceList(msg["data"]);
		showTypeList(1);
		showCount();
	}
	
	private void showTypeList(int type)
	{
		// This throws when the type is missing from the setting. The cap is written onto each
		// shown racer so that its row can refuse checks past it.
		int maxCount=typeMaxList[type];
		list.removeItems();
		for(int i=0;i<Data.knightDuel.racerList.Count;i++)
		{
			KnightDuelData.RacerInfo info=Data.knightDuel.racerList[i];
			if(info.weapon_type==type)
			{
				info.typeMax=maxCount;
				list.addItem(info,this);
			}
		}
		list.Reposition();
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (btn1.gameObject==go)
		{
			showTypeList(1);
		}
		else if (btn2.gameObject==go)
		{
			showTypeList(2);
		}
		else if (btn3.gameObject==go)
		{
			showTypeList(3);
		}
		else if (btn4.gameObject==go)
		{
			showTypeList(4);
		}
		else if (btn5.gameObject==go)
		{
			showTypeList(5);
		}
		else if (okBtn==go)
		{
			showMember();
			// The save is sent without waiting for a reply, and then the panel is destroyed.
			Destroy(gameObject);
		}
		else if (go==returnBtn) {
			Destroy(gameObject);
		}
	}
	
	public void showCount()
	{
		// The 15 is fixed text; this panel enforces only the per-type caps.
		selectTxt.text="当前已选择  [00ff00]"+Data.knightDuel.getTotalCount()+"/15[-]";
		majorTxt.text="包含：刺客[00ff00] x"+Data.knightDuel.getTypeCount(1)+"[-], 弓手[00ff00] x"+Data.knightDuel.getTypeCount(2)+"[-] 法师[00ff00] x"+Data.knightDuel.getTypeCount(3)+"[-], 战士[00ff00] x"+Data.knightDuel.getTypeCount(4)+"[-], 医者[00ff00] x"+Data.knightDuel.getTypeCount(5)+"[-]";
	}
	
	public void showMember()
	{
		JsonData data=new JsonData();
		data["uids"]=Data.knightDuel.getTotalName();
		Socket.Send(CMD.UnionRace_save,data,null);
	}
}
