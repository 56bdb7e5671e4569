/*
 * Lists the stages of one area in a grid of ten reusable WorldItem entries and pages between
 * areas. show records the area, asks the server for the area's star data and fills the items. It
 * also fills maps, stage id to item, which listCallback then uses to place stars. Clicking the
 * current stage returns to the index panel, and any other stage is passed on to enter it. When the
 * server confirms a start, the current adventure is updated and shown.
 */
using System;
using UnityEngine;
using System.Collections;

public class WorldSelectPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public UILabel title;

	public UILabel levelTxt;

	public UIGrid grid;
	public UIButton leftBtn;
	public UIButton rightBtn;


	/// <summary>
	/// Keyed by stage id and cleared on each show, so only items of the area on screen receive
	/// stars.
	/// </summary>
	private Hashtable maps;

	/// <summary>
	/// The area number shown now, used by the paging buttons.
	/// </summary>
	private int nowCount;


	public WorldSelectPanel()
	{
	}

	public void Awake()
	{
		for (int i = 0;i < 10;i++)
		{
			GameObject go = (grid.transform.FindChild("worldItem"+i)).gameObject;
			
			UIEventListener.Get(go).onClick = onItemClick;

		}

		UIEventListener.Get(leftBtn.gameObject).onClick = onClick;
		UIEventListener.Get(rightBtn.gameObject).onClick = onClick;
		UIEventListener.Get(backBtn).onClick = onClick;
		maps = new Hashtable();

		
	}

	public void OnEnable()
	{
		if(Socket!=null)
		{
			Socket.addCallBack(CMD.RoleExplore_start,callback);
			Socket.addCallBack(CMD.RoleExplore_getlist,listCallback);
		}
	}

	public void OnDisable()
	{
		if(Socket!=null)
		{
			Socket.removeCallBack(CMD.RoleExplore_start,callback);
			Socket.removeCallBack(CMD.RoleExplore_getlist,listCallback);
		}
	}

	void listCallback(LitJson.JsonData msg)
	{
		// The list maps stage id to its star string; ids not shown in the current area are not in
		// maps and are passed over.
		LitJson.JsonData data = msg["data"]["list"];
		System.Collections.IDictionary idict = data;  
		foreach (System.Collections.DictionaryEntry entry in idict) 
		{

			WorldItem item = maps[Convert.ToInt32(entry.Key.ToString())] as WorldItem;
			if(item == null)
				continue;

			if(entry.Value!=null)
			{
				item.showStar(entry.Value.ToString());
			}
			else
			{
				item.showStar(string.Empty);
			}
		}
	}

	void callback(LitJson.JsonData msg)
	{
		// The server reply replaces the current stage before the index and adventure views are
		// shown.
		Data.adventure.changeCurrent(msg["data"]);
		main.showIndexPanel();
		main.adventrue.show();
	}

	void onClick(GameObject go)
	{
		
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == leftBtn.gameObject)
		{
			main info = CacheData.Instance.mainList[Data.adventure.openid] as main;
			// Paging forward stops at the area of the furthest open stage; with that stage in area
			// 3 and nowCount at 3, only the tip is shown.
			if(nowCount >= info.area_id)
			{
				Tip.show("[ff0000]必须通关本区域才能切换到下一区域[-]",20);
				return;
			}
			show(nowCount+1);
		}
		else if(go == rightBtn.gameObject)
		{
			// Area 1 is the lowest, so paging back from it only shows a tip.
			if(nowCount <= 1)
			{
				Tip.show("[ff0000]当前区域已经是最开始的区域了[-]",20);
				return;
			}
			show(nowCount-1);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}



	private void onItemClick(GameObject go)
	{

		SoundUtils.PlaySFX(SoundUtils.effect.click);
		WorldItem item = go.GetComponent<WorldItem>();
		// Picking the stage already in progress closes the list instead of asking to enter it.
		if(item.id == Data.adventure.id)
		{
			this.gameObject.SetActive(false);
			main.showIndexPanel();
		}
		else
		{
			LitJson.JsonData data =  new LitJson.JsonData();
			data["id"] = item.id;
			main.adventrue.checkEnterMap(data);
		}
	}

	public void show(int count)
	{
		nowCount = count;

		LitJson.JsonData js = new LitJson.JsonData();
		js["areaid"] = count;
		// The request is sent before the items are filled, and its reply reaches listCallback.
		Socket.Send(CMD.RoleExplore_getlist,js,null);

		ArrayList mapList = Data.adventure.getMapList(count);
		int len = mapList.Count;
		// An area with no stages leaves the panel and its items as they were and only shows a tip.
		if(mapList.Count > 0)
		{
			this.gameObject.SetActive(true);
			maps.Clear();
			for (int i = 0;i < 10;i++)
			{
				GameObject go = (grid.transform.FindChild("worldItem"+i)).gameObject;
				WorldItem item = go.GetComponent<WorldItem>();
				// Only the first ten stages get an item; with four stages, items 4 to 9 are
				// hidden.
				if(i >= len)
				{
					go.SetActive(false);
				}
				else
				{
					go.SetActive(true);
					main mainInfo = mapList[i] as main;
					item.show(mainInfo);
					maps.Add(mainInfo.id,item);
				}
			}
			// Reposition lays the grid out again so the hidden items leave no gaps.
			grid.Reposition();
		}
		else
		{
			Tip.show("[ff0000] mian表 area_id"+count+"没有数据[-]",20);
		}
	}


}
