/*
 * Instantiates one replay row per call from itemObject, under grid when set or else under scroll,
 * and fills it through show() before returning it.
 */
using UnityEngine;

public class ArenaReplayListScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start()
	{
	}

	public void OnEnable()
	{
	
	}

	public GameObject addItem(ArenaData.ReplayList info)
	{
		GameObject item;
		GameObject obj = itemObject;
		if(grid)
			item = NGUITools.AddChild(grid.gameObject,obj);
		else
			item = NGUITools.AddChild(scroll.gameObject,obj);

		ArenaReplayListScrollItem script = item.GetComponent<ArenaReplayListScrollItem>();
		script.show(info);
		return item;
	}

}
