/*
 * Builds member rows by cloning the hidden itemObject template under the grid, or under the scroll
 * view when there is no grid, and filling each clone. Start hides the template so that only the
 * clones are visible.
 */
using UnityEngine;

public class LeagueMemberScrollView : DynamicScrollView
{
	public GameObject itemObject;

	public void Start() {
		itemObject.SetActive(false);
	}

	public void OnEnable() {
	}

	public GameObject addItem(LeagueData.MemberInfo info) {
		GameObject obj;
		GameObject prefab = itemObject;
		if (grid) {
			obj = NGUITools.AddChild(grid.gameObject, prefab);
		} else {
			obj = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		LeagueMemberScrollItem item = obj.GetComponent<LeagueMemberScrollItem>();
		item.show(info);
		return obj;
	}
}
