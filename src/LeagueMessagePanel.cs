/*
 * Requests the league log on enable and rebuilds the scroll list from each reply.
 * Data.league.logList is reloaded, old rows are cleared, and one row is added per message before
 * the layout is repositioned. The callback is registered only while the panel is enabled.
 */
using UnityEngine;

public class LeagueMessagePanel : BaseMonoBehaviour
{
	public LeagueMessageScrollView list;

	private void Awake() {
		list.removeItems();
	}

	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.League_getLogs, onLogs);
			show();
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.League_getLogs, onLogs);
		}
	}

	private void onLogs(LitJson.JsonData msg) {
		Data.league.initLogs(msg["data"]);
		list.removeItems();
		int len = Data.league.logList.Count;
		for (int i = 0; i < len; i++) {
			LeagueData.Message info = Data.league.logList[i] as LeagueData.Message;
			list.addItem(info);
		}
		list.Reposition();
	}

	public void show() {
		Socket.Send(CMD.League_getLogs);
	}
}
