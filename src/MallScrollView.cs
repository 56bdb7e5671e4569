/*
 * Adds MallScrollItem children and forwards each record to the matching show overload. Children go
 * under the grid when one is set, otherwise directly under the scroll object. showLimit walks
 * every child by index and has each one recompute its limit badge, so every child must carry a
 * MallScrollItem.
 */
using UnityEngine;

public class MallScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start() {
		
	}

	public void OnEnable() {
	}

	public GameObject addItem(mall info) {
		GameObject childObject;
		GameObject prefab = itemObject;
		// Unity's bool conversion is false for a null or destroyed grid object.
		if(grid){
			childObject = NGUITools.AddChild(grid.gameObject, prefab);
		}else{
			childObject = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		MallScrollItem item = childObject.GetComponent<MallScrollItem> ();
		item.show (info);

		return childObject;
	}
	
	public GameObject addItem(deposit info) {
		GameObject childObject;
		GameObject prefab = itemObject;
		if(grid){
			childObject = NGUITools.AddChild(grid.gameObject, prefab);
		}else{
			childObject = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		MallScrollItem item = childObject.GetComponent<MallScrollItem> ();
		item.show (info);

		return childObject;
	}

	public void showLimit() {
		int len = Length ();
		for(int i = 0; i < len; i++) {
			GameObject obj = getChild(i);
			MallScrollItem item = obj.GetComponent<MallScrollItem>();
			item.delayShow();
		}
	}
}
