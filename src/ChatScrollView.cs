/*
 * Builds chat rows: addItem clones leftObject under the grid if one is set, otherwise under the
 * scroll view, then fills the row's ChatScrollItem and returns the new object.
 */
using UnityEngine;
using LitJson;

public class ChatScrollView : DynamicScrollView {

	public GameObject leftObject;
	
	public void Start () {
	}

	public void OnEnable()
	{
	}
	
	public GameObject addItem(ChatData.Msg info , bool self , ChatMenu menu)
	{
		GameObject obj;
		if(grid)
		{
			obj = NGUITools.AddChild(grid.gameObject,leftObject);
		}else
		{
			obj = NGUITools.AddChild(scroll.gameObject,leftObject);
		}

		ChatScrollItem item = obj.GetComponent<ChatScrollItem>();
		item.show(info , self ,menu);
		return obj;
	}
}
