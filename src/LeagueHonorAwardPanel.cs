/*
 * Lists the rewards for every league position and lets the player claim the league gift. show
 * rebuilds one LeagueHonorAwardItem per cached position from the hidden itemObj template. The OK
 * button sends League_gift. Its reply clears Data.role.league_gift, requests League_getPosList so
 * the honor panel refreshes, and closes this panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LeagueHonorAwardPanel : BaseMonoBehaviour {

	public GameObject itemObj;

	public GameObject smallCloseBtn;
	public GameObject okBtn;

	public UILabel getTxt;

	public UIGrid grid;
	public UIScrollView scrollView;

	void Awake() {
		UIEventListener.Get(okBtn).onClick = onClick;
		UIEventListener.Get(smallCloseBtn).onClick = onClick;
		// The template stays inactive; only the copies made in show are enabled.
		itemObj.SetActive(false);
	}
	
	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.League_gift, onInfo);
		}
	}
	
	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.League_gift, onInfo);
		}
	}

	void onInfo(JsonData msg) {
		Socket.Send(CMD.League_getPosList, null);
		Data.role.league_gift = 0;
		gameObject.SetActive(false);
	}

	public void show() {
        gameObject.SetActive(true);
        Hashtable infoList = Cache.LeaguePositionList;

		TransformUtils.removeAllChilds(grid.gameObject, false);
        for (int i = 1; i <= infoList.Count; i++) {
            // Position keys are strings, so id 1 is looked up as "1". The loop expects keys to run
            // without gaps from 1 to the table's Count.
            league_position info = (league_position)Cache.LeaguePositionList[i + string.Empty];
			
			GameObject tempObj = NGUITools.AddChild(grid.gameObject, itemObj);
			tempObj.SetActive(true);
			
			LeagueHonorAwardItem tempItem = tempObj.GetComponent<LeagueHonorAwardItem>();
			grid.AddChild(tempObj.transform);
			tempItem.show(info);
		}

		grid.Reposition();
		scrollView.ResetPosition();

		// The claim button appears only while is_gift is 0; otherwise getTxt is shown in its
		// place.
		okBtn.SetActive(Data.league.is_gift == 0);
		getTxt.gameObject.SetActive(!okBtn.activeSelf);
    }
	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (okBtn == go) {
			Socket.Send(CMD.League_gift, null);
		}
		else {
			gameObject.SetActive(false);
		}
	}
}
