/*
 * A scroll list of ladder members. addItem instantiates an ArenaPlayerItem row, fills it and gives
 * it the owning ArenaPanel. showSelect passes the chosen member to every row, so each row updates
 * its own selection state.
 */
using UnityEngine;

public class ArenaScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start()
	{
	}

	public void OnEnable()
	{
	
	}

	public GameObject addItem(LadderData.Member info, ArenaPanel panel)
	{
		GameObject item;
		GameObject obj = itemObject;
		if(grid)
			item = NGUITools.AddChild(grid.gameObject,obj);
		else
			item = NGUITools.AddChild(scroll.gameObject,obj);

		ArenaPlayerItem script = item.GetComponent<ArenaPlayerItem>();
		script.show(info);
		script.panel = panel;
		return item;
	}
	
	public void showSelect(LadderData.Member info)
	{
		int count =  Length();
		for(int i = 0; i < count; i++)
		{
			GameObject child = getChild(i);
			ArenaPlayerItem script = child.GetComponent<ArenaPlayerItem>();
			script.showSelect(info);
		}
	}
}
