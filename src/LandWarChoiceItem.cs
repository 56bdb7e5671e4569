/*
 * Fills one row of the relation-choice list with a union's short name, its count and a state text
 * found under the language key "UnionState." plus the state value; info is kept public so the
 * scroll view can read the chosen id.
 */
using UnityEngine;

public class LandWarChoiceItem : BaseMonoBehaviour {
	public UILabel shortNameTxt;
	public UILabel countTxt;
	public UILabel stateTxt;
	public UIToggle toggle1;

	public LandWarData.UnionList info;

	public void show(LandWarData.UnionList value){
		gameObject.SetActive (true);
		info = value;
		shortNameTxt.text = "☆"+info.short_name+"☆";
		countTxt.text = info.num+"次";
		stateTxt.text = Manager.Language.GetString ("UnionState."+info.state);
	}
}
