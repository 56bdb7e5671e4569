/*
 * Builds the card panel's target rows by cloning an inactive template under the grid, or under the
 * scroll view when there is no grid, and filling each clone through LandWarCardKnightItem.show,
 * which also activates it.
 */
using UnityEngine;

public class LandWarCardKnightScrollView : DynamicScrollView {

	public GameObject itemObject;
	
	public void Awake(){
		itemObject.SetActive(false);
	}
	
	public GameObject addItem(LandWarData.CardTarget info){
		GameObject item = NGUITools.AddChild (grid?grid.gameObject:scroll.gameObject,itemObject);
		LandWarCardKnightItem script = item.GetComponent<LandWarCardKnightItem>();
		script.show (info);
		return item;
	}
}
