/*
 * Fills the scroll view from a hidden template: addItem clones it under the grid, or under the
 * scroll when no grid is set, then activates it and passes in the data.
 */
using UnityEngine;


public class ColorDiamondScrollView:DynamicScrollView{
    public GameObject itemObject;

	public void Start(){
		itemObject.SetActive(false);
	}

	public GameObject addItem(so_many_gold info, string buyed,bool canShow, bool canGetMonth){
		GameObject obj; 
		GameObject go = itemObject;
		if(grid){
			obj = NGUITools.AddChild(grid.gameObject, go);
		}else{
			obj = NGUITools.AddChild(scroll.gameObject, go);
		}
		obj.SetActive(true);

        ColorDiamondWelfareItem item = obj.GetComponent<ColorDiamondWelfareItem>();
        item.show(info, buyed, canShow, canGetMonth);
        return obj;
	}
}
