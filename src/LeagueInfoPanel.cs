/*
 * Hub panel for the player's league. On enable it hides the sub-panels and requests
 * League_getinfo, and the reply fills in the name, king, contact, logo and tip badges from
 * Data.league and Data.role. Buttons open the edit, honor, welfare, hunter and goddess sub-panels
 * and clear the matching tip. btn5 opens the league war once the role level reaches that menu's
 * level. The public show_godness, show_hunter and show_welfare flags make the next info reply open
 * that sub-panel directly; only the first set flag, in that order, is acted on and cleared.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LeagueInfoPanel : BaseMonoBehaviour
{
	public UILabel nameTxt;
	public UILabel shortTxt;
	public UILabel kingTxt;
	public UILabel qqTxt;
	public UILabel descTxt;
	public UILabel leagueWarTimeTxt;
	public UISprite logo;

	public GameObject editBtn;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btn4;
	public GameObject btn5;
	public GameObject btn6;
	public TipSign tip1;
	public TipSign tip2;
	public TipSign tip3;
	public TipSign tip4;
	public TipSign tip5;

	public LeagueEditPanel editPanel;
	public LeagueHonorPanel honorPanel;
	public LeagueWelfarePanel welfarePanel;
	public LeagueHunterPanel hunterPanel;
	public LeagueGodnessPanel godnessPanel;
	public GameObject bg;

	public bool show_godness;
	public bool show_hunter;
	public bool show_welfare;

	private int leagueWarLevel;
	/// <summary>
	/// The sum of three role counters, taken once in Awake and used as the tip5 badge count; it is
	/// zeroed when the war is opened.
	/// </summary>
	private int leagueWarTip;

	private void Awake() {
		UIEventListener.Get(editBtn).onClick = onClick;
		UIEventListener.Get(btn1).onClick = onClick;
		UIEventListener.Get(btn2).onClick = onClick;
		UIEventListener.Get(btn3).onClick = onClick;
		UIEventListener.Get(btn4).onClick = onClick;
		UIEventListener.Get(btn5).onClick = onClick;
		UIEventListener.Get(btn6).onClick = onClick;
		honorPanel.gameObject.SetActive(false);
		bg.SetActive(true);
		leagueWarTip = Data.role.glory_get + Data.role.city_get + Data.role.league_auto;
	}

	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.League_getinfo, onInfo);
			show(0);
			main.gameGuide.bind(btn5, new ArrayList(){119101}, Vector2.zero, GuideManager.Dir.UP);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.League_getinfo, onInfo);
			main.gameGuide.unbind(btn5);
		}
	}

	/// <summary>
	/// A custom title in Data.league takes precedence; when it is empty, the name, short name and
	/// description come from the cached league_info for the league id.
	/// </summary>
	private void onInfo(JsonData msg) {
		Data.league.initData(msg["data"]);
		Data.league.init();
		if (!string.IsNullOrEmpty(Data.league.title)) {
			nameTxt.text = Data.league.title;
			shortTxt.text = Data.league.short_name;
			descTxt.text = Data.league.info;
		} else {
			league_info info = Cache.LeagueInfoList[Data.league.id] as league_info;
			nameTxt.text = info.name;
			shortTxt.text = info.short_name;
			descTxt.text = info.desc;
		}
		kingTxt.text = "国王：" + Data.league.owner_name;
		if (string.IsNullOrEmpty(Data.league.type)) {
			// An empty contact type defaults to the QQ group label and is written back to
			// Data.league.
			Data.league.type = "QQ群";
		}
		qqTxt.text = Data.league.type + "：" + Data.league.contact;
		logo.spriteName = "Country" + Data.league.id;
		editBtn.SetActive(Data.league.owner == Data.role.uid);

		setting_info item = Cache.SettingInfo["act_league_war_time"] as setting_info;
		leagueWarTimeTxt.text = "每天" + item.value + "进行";
		leagueWarLevel = (Cache.MenusList["LeagueWarPanel"] as menus).level;
		tip1.show(Data.role.league_gift, true);
		tip2.show(Data.role.league_pray, true);
		tip3.show(Data.role.league_boss, true);
		tip4.show(Data.role.league_donate, true);
		// The second argument enables the war badge only once the role level reaches the war
		// menu's level.
		tip5.show(leagueWarTip, leagueWarLevel <= Data.role.level);

		if (show_godness) {
			godnessPanel.show();
			tip4.hide();
			show_godness = false;
		} 
		else if (show_hunter) {
			hunterPanel.show();
			tip3.hide();
			show_hunter = false;
		}
		else if (show_welfare) {
			welfarePanel.show();
			tip2.hide();
			show_welfare = false;
		}

	}

	/// <summary>
	/// Type 0 resets to the main view and requests fresh info; any other type opens the honor panel
	/// at that type and hides the main background.
	/// </summary>
	public void show(int type = 0) {
		if (type == 0) {
			honorPanel.gameObject.SetActive(false);
			welfarePanel.gameObject.SetActive(false);
			hunterPanel.gameObject.SetActive(false);
			godnessPanel.gameObject.SetActive(false);
			bg.SetActive(true);
			Socket.Send(CMD.League_getinfo);
		} else {
			honorPanel.show(type);
			bg.SetActive(false);
			tip1.hide();
		}
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (editBtn == go) {
			editPanel.show();
		} else if (btn1 == go) {
			honorPanel.show();
			bg.SetActive(false);
			tip1.hide();
		} else if (btn2 == go) {
			welfarePanel.show();
			tip2.hide();
		} else if (btn3 == go) {
			hunterPanel.show();
			tip3.hide();
		} else if (btn4 == go) {
			godnessPanel.show();
			tip4.hide();
		} else if (btn5 == go) {
			// The required level is read again on each click rather than reusing the value from
			// the last info reply.
			leagueWarLevel = (Cache.MenusList["LeagueWarPanel"] as menus).level;
			if (Data.role.level < leagueWarLevel) {
				Tip.show("[FF0000]" + leagueWarLevel + "级开启国战", 20);
			} else {
				leagueWarTip = 0;
				tip5.hide();
				main.showLeagueWar();
			}
		} else if (btn6 == go) {
		}
	}
}
