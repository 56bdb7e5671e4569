/*
 * Builds log rows by cloning the hidden template under a UITable. Reposition lays out the table
 * and resets the scroll so the list starts from its top position. removeItems deletes every child
 * of the table.
 */
using UnityEngine;

public class LeagueMessageScrollView : DynamicScrollView
{
	public GameObject itemObject;
	public UITable table;

	public void Start() {
		itemObject.SetActive(false);
	}
	
	public void OnEnable() {
	}
	
	public GameObject addItem(LeagueData.Message info) {
		GameObject obj = NGUITools.AddChild(table.gameObject, itemObject);
		LeagueMessageScrollItem item = obj.GetComponent<LeagueMessageScrollItem>();
		item.show(info);
		return obj;
	}

	public void Reposition() {
		table.Reposition();
		scroll.ResetPosition();
	}

	public void removeItems() {
		TransformUtils.removeAllChilds(table.gameObject);
	}
}
