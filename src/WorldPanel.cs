/*
 * Shows the world map as nine area buttons, m1 to m9. Each area up to the one holding the furthest
 * open stage is shown with its level range, and the area of the current stage also gets a fight
 * marker. Clicking an area hands its number to WorldSelectPanel.show. The back button returns to
 * the index panel.
 */
using System;
using UnityEngine;
using System.Collections;

public class WorldPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public WorldSelectPanel selectPanel;


	public Hashtable maps;

	public WorldPanel()
	{
	}

	public void Awake()
	{
		UIEventListener.Get(backBtn).onClick = onClick;
		maps = new Hashtable();

		string _lvText = "Lv.";

		if(GlobalTools.isBanshu)//本期上线去除等级报审版本
		{
			_lvText="等级.";
		}
		
		// Each button is found under bg1, stored in maps under keys 1 to 9 and hidden until
		// OnEnable shows it.
		for (int i = 1; i < 10; i++)
		{
			GameObject go = this.gameObject.transform.FindChild("bg"+1+"/m"+i).gameObject;

			UIEventListener.Get(go).onClick = onMapClick;
			UILabel levelTxt  = go.transform.FindChild("levelTxt").gameObject.GetComponent<UILabel>();
			// This fixed range stays only until showMapState writes the area's own range.
			levelTxt.text = "("+_lvText+1+" ~ "+_lvText+30+")";

			go.SetActive(false);
			maps.Add(i,go);
		}
	}

	public void OnEnable()
	{
		if(Data.adventure.Init)
		{
			main info = Cache.mainList[Data.adventure.openid] as main;
			// Areas above the open stage's area keep the hidden state set in Awake.
			for (int i = info.area_id; i>= 1; i--)
			{
				if(Data.adventure.nowMain.area_id == i)
				{
					showMapState(i,1);
				}
				else
				{
					showMapState(i,2);
				}
			}
		}

		// Registering here and removing the handler in OnDisable keeps one handler attached only
		// while the panel is active.
		if(Socket)
		{
			Socket.addCallBack(CMD.RoleExplore_start,onStartBack);
		}
	}

	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.RoleExplore_start,onStartBack);
		}
	}

	void onStartBack(LitJson.JsonData msg)
	{
	}

	void onMapClick(GameObject go)
	{
		// The number after the leading character of the name is the area, so "m3" gives 3.
		int i = Convert.ToInt32(go.name.Substring(1));//第几个地区
		selectPanel.show(i);
	}

	private void onClick(GameObject go)
	{
		
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		main.showIndexPanel();
	}

	private void showMapState(int areaId,int state)
	{
		main info = Data.adventure.getAreaInfo(areaId);
		GameObject go = maps[areaId] as GameObject;

		string _lvText = "Lv.";
		if(GlobalTools.isBanshu)//本期上线去除等级报审版本
		{
			_lvText="等级.";
		}

		// Area ids outside 1 to 9 have no entry in maps, so nothing changes.
		if(go == null)
			return;

		GameObject fight = go.transform.FindChild("fight").gameObject;
		UILabel levelTxt  = go.transform.FindChild("levelTxt").gameObject.GetComponent<UILabel>();

		// State 0 hides the area, 1 shows it with the fight marker, and any other value shows it
		// without the marker.
		if(state == 0)
		{
			go.SetActive(false);
		}
		else if(state == 1)
		{
			go.SetActive(true);
			fight.SetActive(true);
			// level_fit must hold at least two comma-separated values; "10,20" gives "(Lv.10 ~
			// Lv.20)".
			string[] _fit = StringUtil.Split(info.level_fit,",");
			levelTxt.text = "("+_lvText+_fit[0]+" ~ "+_lvText +_fit[1]+")";
		}
		else
		{
			string[] _fit = StringUtil.Split(info.level_fit,",");
			levelTxt.text = "("+_lvText+_fit[0]+" ~ "+_lvText +_fit[1]+")";
			go.SetActive(true);
			fight.SetActive(false);
		}
	}
}
