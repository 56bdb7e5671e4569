/*
 * One row of the arena replay list. show() fills the win or lose mark, the rank change, the
 * opponent's name and level, the time and the head icon from a ReplayList entry, and keeps that
 * entry. The replay button sends Arena_combatlog with the stored combatid.
 */
using UnityEngine;

public class ArenaReplayListScrollItem : BaseMonoBehaviour {
	public UISprite winImg;
	public UISprite upSign;
	public UILabel rankTxt;
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel timeTxt;
	public UISprite icon;
	public GameObject yellowBox;
	public GameObject replayBtn;
	public ArenaData.ReplayList _info;
	
	public void Awake()
	{
		UIEventListener.Get(replayBtn).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		LitJson.JsonData jd = new LitJson.JsonData();
		jd["id"] = _info.combatid;
		Socket.Send(CMD.Arena_combatlog,jd);
	}

	public void show(ArenaData.ReplayList info)
	{
		this._info = info;
		gameObject.SetActive(true);
		winImg.spriteName = info.win == 1 ? "winmark" :"losemark";
		
		// A smaller rank number is better. oldrank 8 and newrank 5 give -3, an up mark and the
		// text 3. A positive difference shows the down mark, and zero hides the sign.
		upSign.gameObject.SetActive(info.newrank - info.oldrank == 0 ? false:true);
		upSign.spriteName = (info.newrank - info.oldrank) > 0 ? "downmark" :"upmark";
		rankTxt.text = Mathf.Abs(info.newrank - info.oldrank)+"";
		// A non-empty short_name is prefixed in parentheses before the hero name.
		nameTxt.text = (!string.IsNullOrEmpty(info.short_name) ? ("(" + info.short_name + ")"):"") +  HeroConstants.getHeroName(info.role_name,info.quality);
		levelTxt.text = info.level+"";

		System.DateTime date = StringUtil.ConvertIntDateTime(System.Convert.ToInt32(info.time));
		timeTxt.text = date.ToString("MM-dd HH:mm:ss");

		Res.showHeadIcon(icon,info.mod,true);
	}
}
