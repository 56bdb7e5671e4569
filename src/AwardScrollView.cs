/*
 * Instantiates reward rows from itemObject, passing each row its position, which picks the medal.
 */
using UnityEngine;

public class AwardScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start()
	{
	}

	public void OnEnable()
	{
	
	}

	public GameObject addItem(ladder_rank_reward info,int rank)
	{
		GameObject item;
		GameObject obj = itemObject;
		if(grid)
			item = NGUITools.AddChild(grid.gameObject,obj);
		else
			item = NGUITools.AddChild(scroll.gameObject,obj);

		AwardScrollItem script = item.GetComponent<AwardScrollItem>();
		script.show(info,rank);
		return item;
	}

}
