/*
 * Drop-down for choosing the contact type label from two options. selectBtn opens the option grid
 * and the black overlay. Picking an option writes its label and closes the list, and tapping the
 * overlay also closes it. Awake finds the two option objects by name under the grid.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LeagueQQGroup : BaseMonoBehaviour
{
	public UIButton selectBtn;
	public UILabel selected;
	public GameObject black;
	public UIGrid grid;

	private ArrayList list;

	private void Awake() {
		UIEventListener.Get(selectBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(black.gameObject).onClick = ButtonClick;
		list = new ArrayList();
		for (int i = 0; i < 2; i++) {
			GameObject obj = grid.transform.FindChild("selectListBtn" + i).gameObject;
			list.Add(obj);

			UIEventListener.Get(obj).onClick = GroupClick;
		}
	}

	private void GroupClick(GameObject go) {
		// Substring(13) drops the 13-character "selectListBtn" prefix, leaving "0" or "1".
		string index = go.name.Substring(13);
		if (index == "1") {
			selected.text = "微信群";
		} else if (index == "0") {
			selected.text = "QQ群";
		}
		hide();
	}

	private void ButtonClick(GameObject go) {
		if (go == black) {
			hide();
		} else if (selectBtn.gameObject == go) {
			hide(false);
		}
	}

	private void OnEnable() {
	}
	
	private void OnDisable() {
	}

	/// <summary>
	/// Opening ticks the toggle that matches the current label: the QQ group label selects the
	/// first option, and any other text selects the second.
	/// </summary>
	private void hide(bool hidden = true) {
		grid.gameObject.SetActive(!hidden);
		black.SetActive(!hidden);
		if (!hidden) {
			GameObject go1 = (GameObject)list[0];
			UIToggle toogle1 = go1.GetComponent<UIToggle>();
			GameObject go2 = (GameObject)list[1];
			UIToggle toogle2 = go2.GetComponent<UIToggle>();
			if (selected.text == "QQ群") {
				toogle1.value = true;
			} else {
				toogle2.value = true;
			}
		}
		
	}
}
