/*
 * Requests the member list on enable and rebuilds the scroll list from each reply. Old rows are
 * cleared, Data.league.memberList is reloaded, and one row is added per member before the layout
 * is repositioned. The reply callback is registered only while the panel is enabled.
 */
using UnityEngine;

public class LeagueMemberPanel : BaseMonoBehaviour
{
	public LeagueMemberScrollView list;

	private void Awake() {
		list.removeItems();
	}

	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.League_getMembers, onMembers);
			show();
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.League_getMembers, onMembers);
		}
	}

	private void onMembers(LitJson.JsonData msg) {
		list.removeItems();
		Data.league.initMembers(msg["data"]);
		int len = Data.league.memberList.Count;
		for (int i = 0; i < len; i++) {
			LeagueData.MemberInfo info = Data.league.memberList[i] as LeagueData.MemberInfo;
			list.addItem(info);
		}
		list.Reposition();
	}

	public void show() {
		Socket.Send(CMD.League_getMembers);
	}
}
