/*
 * Builds the relation-choice rows from an inactive template and reports which row the player
 * checked.
 */
using UnityEngine;

public class LandWarChoiceScrollView : DynamicScrollView {

	public GameObject itemObject;
	
	public void Awake(){
		itemObject.SetActive(false);
	}
	
	public GameObject addItem(LandWarData.UnionList info){
		GameObject go = itemObject;
		GameObject item;
		if(grid){
			item = NGUITools.AddChild (grid.gameObject,go);
		}else{
			item = NGUITools.AddChild (scroll.gameObject,go);
		}
		// The clone is copied from the inactive template, so it is activated here.
		item.SetActive (true);
		LandWarChoiceItem script = item.GetComponent<LandWarChoiceItem>();
		script.show (info);
		return item;
	}

	/// <summary>
	/// Returns the id of the first row whose toggle is on, or string.Empty when none is on or the
	/// list is empty.
	/// </summary>
	public string getUnionSelect(){
		int length = Length();
		for(int i=0;i<length;i++){
			GameObject go = getChild(i);
			LandWarChoiceItem script= go.GetComponent<LandWarChoiceItem>();
			if(script.toggle1.value){
				return script.info.id;
			}
		}
		return string.Empty;
	}
}
