/*
 * Requests the online friend list each time the panel is enabled and lists each friend as a clone
 * of the hidden itemObj, named friend plus the uid. A click writes that friend's role_name into
 * panel.nameTxt1 when selectIndex is 0, or into nameTxt2 for any other value, then closes the
 * panel.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Friend picker: lists the online friends; the chosen one's name goes into the deputy panel's
/// slot given by selectIndex (0 left, 1 right).
/// </summary>
public class FirendPrincessPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject itemObj;
	public UIGrid grid;

	public LeagueSetPositionPanel panel;
	public int selectIndex;

	void Awake() {
		UIEventListener.Get(closeBtn).onClick = onClick;
		itemObj.SetActive(false);
	}

	public void OnEnable() {
		// Without a socket, no request is made and the list keeps whatever rows it had.
		if (Socket) {
			Socket.addCallBack(CMD.Friend_online, onOnline);
			Socket.Send(CMD.Friend_online);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.Friend_online, onOnline);
		}
	}

	void onOnline(JsonData msg) {
		Data.firend.initOnline(msg["data"]["online"]);
		TransformUtils.removeAllChilds(grid.gameObject, false);
		for (int i = 0; i < Data.firend.onlineList.Count; i++) {
			FirendData.Online info = (FirendData.Online)Data.firend.onlineList[i];
			GameObject obj = NGUITools.AddChild(grid.gameObject, itemObj);
			obj.name = "friend" + info.uid;
			obj.SetActive(true);
			obj.GetComponentInChildren<UILabel>().text = info.role_name;
			// info is declared inside the loop, so each click handler keeps its own friend.
			UIEventListener.Get(obj).onClick = go => select(info.role_name);
		}
		grid.Reposition();
	}

	void select(string name) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		(selectIndex == 0 ? panel.nameTxt1 : panel.nameTxt2).text = name;
		gameObject.SetActive(false);
	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
}
