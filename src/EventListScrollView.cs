/*
 * A list of ladder event rows built from ArenaCardListScrollItem; addItem returns the row's
 * script. removeItemByID scans the rows and removes the first whose id matches.
 */
using UnityEngine;

public class EventListScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start()
	{
	}
	
	public void OnEnable()
	{
		
	}
	
	public ArenaCardListScrollItem addItem(LadderData.Event info)
	{
		GameObject item;
		GameObject obj = itemObject;
		if(grid)
			item = NGUITools.AddChild(grid.gameObject,obj);
		else
			item = NGUITools.AddChild(scroll.gameObject,obj);
		
		ArenaCardListScrollItem script = item.GetComponent<ArenaCardListScrollItem>();
		script.show(info);
		return script;
	}

	public void removeItemByID(int id)
	{
		int count =  Length();
		for(int i = 0; i < count; i++)
		{
			GameObject child = getChild(i);
			ArenaCardListScrollItem script = child.GetComponent<ArenaCardListScrollItem>();
			if(script._info.id == id)
			{
				removeItem(child);
				// Stops after the first match, so only one row is removed per call.
				break;
			}
		}
	}
}
