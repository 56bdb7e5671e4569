/*
 * Shows one log entry as its time and message text, separated by three spaces.
 */
using UnityEngine;

public class LeagueMessageScrollItem : BaseMonoBehaviour
{
	public UILabel showTxt;

	public void Awake() {
	}

	public void show(LeagueData.Message info) {
		gameObject.SetActive(true);
		showTxt.text = info.time + "   " + info.msg;
	}
}
