/*
 * A scroll list of duel racers whose rows carry check boxes. addItem adds a row for a racer and
 * links it to the member panel, and getSelect reads back the uids of the checked rows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class KnightDuelMemberScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public void Start()
	{
		itemObject.SetActive(false);
	}
	
	public void OnEnable()
	{
	}
	
	public GameObject addItem(KnightDuelData.RacerInfo info,KnightDuelMemberPanel panel)
	{
		GameObject obj;
		GameObject prefab=itemObject;

		// Rows go under the grid when one is set, and otherwise straight under the scroll view.
		if (grid)
		{
			obj=NGUITools.AddChild(grid.gameObject, prefab);
		}
		else
		{
			obj=NGUITools.AddChild(scroll.gameObject, prefab);
		}
		obj.SetActive(true);
		KnightDuelMemberScrollItem item=obj.GetComponent<KnightDuelMemberScrollItem>();
		item.show(info);
		item.panel=panel;
		return obj;
	}
	
	/// <summary>
	/// Collects the uids of checked items, each followed by a comma as in getTotalName, stopping
	/// after max of them.
	/// </summary>
	public string getSelect(int max)
	{
		string result=string.Empty;
		int j=0;
		for (int i=0,imax=Length(); i<imax; ++i)
		{
			GameObject item=getChild(i);
			KnightDuelMemberScrollItem info=item.GetComponent<KnightDuelMemberScrollItem>();
			if(info.checkBox.value)
			{
				result+=info._info.uid+",";
				++j;
			}
			// The limit is checked after each row, so max 0 stops after the first row and takes it
			// only if it is checked. With max 2 and rows 1, 3 and 4 checked, the result holds rows
			// 1 and 3 with a trailing comma.
			if(j>=max)
			{
				break;
			}
		}
		return result;
	}
}
