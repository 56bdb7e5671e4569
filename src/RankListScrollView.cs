/*
 * Instantiates ranking rows from itemObject and passes each its zero-based position, which the row
 * turns into a medal or number.
 */
using UnityEngine;

public class RankListScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start()
	{
	}

	public void OnEnable()
	{
	
	}

	public GameObject addItem(LadderData.RankMember info, int rank)
	{
		GameObject item;
		GameObject obj = itemObject;
		if(grid)
			item = NGUITools.AddChild(grid.gameObject,obj);
		else
			item = NGUITools.AddChild(scroll.gameObject,obj);

		RankListScrollItem script = item.GetComponent<RankListScrollItem>();
		script.show(info,rank);
		return item;
	}

}
