/*
 * Lets the player move to one of the two other leagues among ids 1 to 3. show fills both buttons,
 * shows whether the change is free and asks the server for league info, which OnInfo writes into
 * the labels. A button click sends League_change, behind a cost confirmation when league_change is
 * above zero. OnChangeLeague stores the new id and returns the player to login. Server callbacks
 * are registered only while the panel is enabled.
 */
using UnityEngine;
using System.Collections;

public class SettingLeaguePanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject orangeBtn1;
	public GameObject orangeBtn2;
	public UISprite leagueSp1;
	public UISprite leagueSp2;
	public UILabel leagueTxt1;
	public UILabel leagueTxt2;
	public UILabel reqTxt;
	public UILabel freeTxt;

	/// <summary>
	/// Ids of the two leagues offered, filled by show.
	/// </summary>
	private int leagueId1;
	private int leagueId2;

	setting_info change_league_req;
	/// <summary>
	/// Cost item parsed in show; the confirmation text reads its num, so show must run before a
	/// button is pressed.
	/// </summary>
	ItemInfo _info;
	public void Awake()
	{
		UIEventListener.Get (closeBtn).onClick = onClick;
		UIEventListener.Get (orangeBtn1).onClick = onClick;
		UIEventListener.Get (orangeBtn2).onClick = onClick;
	}

	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive (false);
		} else if (go == orangeBtn1) {
			// Zero is the case where show displays the free label. Otherwise the request is sent
			// only on confirmation, and a true check is recorded through Data.addDiamondsTip.
			if (Data.role.league_change > 0) {
				DiamondsDialog.show ("提示", "本次更改国家需要" + _info.num + "彩钻(只消耗彩钻)", Data.checkDiamondsTip (DiamondsTip.RoleChangeLeague), delegate(bool boo, bool check) {
					if (boo) {
						LitJson.JsonData _data = new LitJson.JsonData ();
						_data ["id"] = leagueId1;
						Socket.Send (CMD.League_change, _data);

						if (check) {
							Data.addDiamondsTip (DiamondsTip.RoleChangeLeague);
						}
					}
				}, null);
			} else {
				LitJson.JsonData _data = new LitJson.JsonData ();
				_data ["id"] = leagueId1;
				Socket.Send (CMD.League_change, _data);
			}
		} else if (go == orangeBtn2) {
			if (Data.role.league_change > 0) {
				DiamondsDialog.show ("提示", "本次更改国家需要" + _info.num + "彩钻(只消耗彩钻)", Data.checkDiamondsTip (DiamondsTip.RoleChangeLeague), delegate(bool boo, bool check) {
					if (boo) {
						LitJson.JsonData _data = new LitJson.JsonData ();
						_data ["id"] = leagueId2;
						Socket.Send (CMD.League_change, _data);

						if (check) {
							Data.addDiamondsTip (DiamondsTip.RoleChangeLeague);
						}
					}
				}, null);
			} else {
				LitJson.JsonData _data = new LitJson.JsonData ();
				_data ["id"] = leagueId2;
				Socket.Send (CMD.League_change, _data);
			}
		}
	}

	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.League_change,OnChangeLeague);
			Socket.addCallBack(CMD.League_changeinfo,OnInfo);
		}
	}

	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.League_change,OnChangeLeague);
			Socket.removeCallBack(CMD.League_changeinfo,OnInfo);
		}
	}

	public void OnInfo(LitJson.JsonData msg)
	{
		System.Collections.IDictionary list = msg ["data"] ["list"];
		foreach (System.Collections.DictionaryEntry line in list) {
			// The entry keyed leagueId1 fills the first label and any other key fills the second,
			// so when several other keys come the last one read wins.
			if (line.Key.ToString () == leagueId1.ToString ()) {
				leagueTxt1.text = string.Format ("{0}{1}", line.Value.ToString (), "  国");
			} else {
				leagueTxt2.text = string.Format ("{0}{1}", line.Value.ToString (), "  国");
			}
		}
	}

	public void OnChangeLeague(LitJson.JsonData msg)
	{
		Data.role.league_id = (int)msg ["data"] ["id"];

		// Only a yes answer leaves: without an SDK login the Login scene loads directly, otherwise
		// Manager.logout handles it.
		Dialog.show ("提示","修改成功, 将退回到登录界面",delegate(bool yes) {
			if(yes)
			{
				if(!BralezaSDK.isLogin)
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
				}
				else
				{
					Manager.logout();
				}
			}
		});
	}
	public void show()
	{
		gameObject.SetActive (true);
		change_league_req = (setting_info)Cache.SettingInfo ["change_league_req"];
		bool first = true;
		// Skips the current league: with league_id 2, slot 1 gets id 1 and sprite icon1, slot 2
		// gets id 3 and icon3.
		for (int i=1;i<=3;i++) {
			if (Data.role.league_id != i) {
				if (first) {
					leagueId1 = i;
					leagueSp1.spriteName = string.Format("{0}{1}" , "icon",i);
					first = false;
				} else {
					leagueId2 = i;
					leagueSp2.spriteName = string.Format("{0}{1}" , "icon",i);
				}
			}
		}
		freeTxt.gameObject.SetActive (Data.role.league_change == 0);
		reqTxt.gameObject.SetActive (Data.role.league_change != 0);

		_info = ResInfo.str2item (change_league_req.value);
		reqTxt.text = _info.num.ToString ();
			
		// The reply is handled by OnInfo, which OnEnable registered when SetActive ran above.
		Socket.Send (CMD.League_changeinfo);
	}
}
