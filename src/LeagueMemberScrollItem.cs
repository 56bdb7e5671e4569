/*
 * One row of the member list: show fills the name, position, level, contributions, online state
 * and head icon from a MemberInfo, and keeps it so that the look button opens that member's player
 * info.
 */
using UnityEngine;
using System;

public class LeagueMemberScrollItem : BaseMonoBehaviour
{
	public UISprite posSign;
	public UISprite icon;
	public GameObject look;
	public GameObject selfBg;
	public UILabel nameTxt;
	public UILabel posTxt;
	public UILabel levelTxt;
	public UILabel donateTxt;
	public UILabel totalTxt;
	public UILabel timeTxt;
	private LeagueData.MemberInfo minfo;
	
	public void Awake() {
		UIEventListener.Get(look).onClick = onClick;
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		main.showPlayerInfoPanel(minfo.uid);
	}

	public void show(LeagueData.MemberInfo info) {
		minfo = info;
		gameObject.SetActive(true);
		nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		// Positions are keyed by pos as a string, and the same pos also forms the sprite name of
		// the rank sign.
		league_position data = Cache.LeaguePositionList[info.pos + ""] as league_position;
		posTxt.text = data.name;
		posSign.spriteName = info.pos + "icon";
		levelTxt.text = info.level + "";
		if (info.daily_point > 0) {
			donateTxt.text = "[00ff00]今日贡献：" + StringUtil.formatCount(info.daily_point) + "[-]";
		} else {
			donateTxt.text = "[ff0000]今日无贡献[-]";
		}
		totalTxt.text = StringUtil.formatCount(info.point);
		if (info.online == 1) {
			timeTxt.text = "在线";
		} else {
			// For offline members, the absolute gap between info.time and Data.role.local_time is
			// shown as minutes below 60 minutes, as hours up to 24 hours, and as days beyond that.
			// Each count is rounded by Convert.ToInt32, so a 90-minute gap is 1.5 hours and
			// displays as 2.
			DateTime time = StringUtil.ConvertIntDateTime(info.time);
			TimeSpan lastSpan = new TimeSpan(time.Ticks);
			DateTime localTime = StringUtil.ConvertIntDateTime(Data.role.local_time);
			TimeSpan localSpan = new TimeSpan(localTime.Ticks);
			TimeSpan elapsed = lastSpan.Subtract(localSpan).Duration();
			if (elapsed.TotalMinutes < 60) {
				timeTxt.text = "[cccccc]" + Convert.ToInt32(elapsed.TotalMinutes) + "分钟前[-]";
			} else if (elapsed.TotalHours <= 24) {
				timeTxt.text = "[cccccc]" + Convert.ToInt32(elapsed.TotalHours) + "小时前[-]";
			} else {
				timeTxt.text = "[cccccc]" + Convert.ToInt32(elapsed.TotalDays) + "天前[-]";
			}
		}
		Res.showHeadIcon(icon, info.mod, true);
		// The highlight background marks the row that belongs to the current player.
		selfBg.SetActive(info.uid == Data.role.uid? true : false);
	}
}
