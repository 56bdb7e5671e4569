/*
 * Runs a dialogue with a maze event's monster before the player moves into a cell. show stores the
 * event with its row and col, splits event_des on "|" into lines, and starts the avatar panel,
 * which calls showTalk when it is done. The OK button stays disabled until that callback runs.
 * Each click then advances one line, and after the last line it sends Maze_run with the stored row
 * and col and hides the panel.
 */
using UnityEngine;
using LitJson;

public class MazeMonsterPanel : BaseMonoBehaviour {
	public AvatarPanel avatarPanel;
	public UILabel talkTxt, nameTxt, btnTxt, descTxt;
	public HeroBox hero;
	public UIButton okBtn;

	string[] _sayInfo;
	int count;

	fb_event _info;
	int _x, _y;

	public void Awake() {
		UIEventListener.Get (okBtn.gameObject).onClick = onClick;
	}

	public void OnEnable() {
		if(Socket != null) {
		}
	}
	
	public void OnDisable() {
		if (Socket != null) {
		}
		// Stops any pending Invoke calls on this component once the panel is hidden.
		CancelInvoke();
	}

	void onInfoBack(JsonData msg) {

	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// With no event stored, a click only hides the panel.
		if (_info == null) {
			gameObject.SetActive (false);
			return;
		}
		if (count < _sayInfo.Length) {
			showTalk ();
			return;
		}
		
		JsonData data = new JsonData ();
		data ["row"] = _x;
		data ["col"] = _y;
		Socket.Send (CMD.Maze_run, data);
		
		gameObject.SetActive (false);
	}

	public void show(fb_event info, int x, int y) {
		gameObject.SetActive (true);
		_info = info;
		_x = x;
		_y = y;

		talkTxt.text = string.Empty;
		if (string.IsNullOrEmpty (info.event_des)) {
			talkTxt.text = " 请联系下策划！";
			count = 0;
			_sayInfo = new string[0];
		} else {
			count = 0;
			_sayInfo = StringUtil.Split(info.event_des,"|");
		}

		descTxt.text = "风险评估：" + Cache.getDescByCpi(Data.role.cpi, info.monster_id);
		okBtn.isEnabled = false;

		avatarPanel.show(true, info.model_left, info.model, false, showTalk);
		nameTxt.text = string.Empty;
		hero.hide ();
	}

	/// <summary>
	/// Each line is split on "#" into speaker, model, text and an optional button label. A speaker
	/// of "role", or a model equal to model_left, counts as the player. Empty lines are skipped by
	/// recursing to the next one. ss[1] and ss[2] are read unconditionally, so each non-empty line
	/// needs at least three parts.
	/// </summary>
	void showTalk() {
		okBtn.isEnabled = true;
		if (count  >= _sayInfo.Length)
			return;
		
		string sayTxt = _sayInfo [count];
		count++;
		if (string.IsNullOrEmpty (sayTxt)) {
			showTalk();
			return ;
		}
		string[] ss = StringUtil.Split (sayTxt, "#");
		bool isRole = ss[0] == "role", useLeft=!string.IsNullOrEmpty(_info.model_left);
		
		if(!isRole) {
			isRole = _info.model_left == ss[1];
		}
		
		string name = isRole ? Data.role.role_name : ss[0];
		// When model_left is set, the name always comes from the line itself, and the player's
		// model becomes model_left instead of the master hero's mod.
		if(useLeft) name = ss[0]; 
		
		string mod = isRole ? Data.hero.master.mod + string.Empty : ss [1];
		if(isRole && useLeft)mod = _info.model_left;
		
		string talk = ss [2];
		string btn = ss.Length > 3 ? ss [3] : "确定";
		
		nameTxt.text = HeroConstants.getHeroName (name, 
		                                          isRole?Data.hero.master.quality:2);
		talkTxt.text = talk;
		hero.show (mod, 
		           isRole ? Data.hero.master.quality : 2, true);
		btnTxt.text = btn;
		
		if(isRole) {
			avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
			avatarPanel.avatarRight.hideEmotion();
		}else {
			avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
			avatarPanel.avatar1.hideEmotion();
		}
	}
}
