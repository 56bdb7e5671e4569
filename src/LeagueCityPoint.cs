/*
 * Marks one city on the war map. show() builds the sprite from the area, the defending league and
 * the fight status, and a click hands the stored map entry to the war confirm panel.
 */
using UnityEngine;

//国战地图中每个城池的标记

public class LeagueCityPoint : BaseMonoBehaviour
{
	public GameObject fightSign, clickSign;
	public UISprite pointSign;
	public LeagueWarOKPanel warOkPanel;
	LeagueWarData.Map _info;
	void Awake()
	{
		UIEventListener.Get(clickSign).onClick = onClick;
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (Data.leagueWar.auto == 1)
		{
			Tip.show("[FF0000]需要先停止挂机才能手动操作", 20);
			return;
		}
		warOkPanel.checkEnter(_info);
	}

	public void show(LeagueWarData.Map mInfo)
	{
		_info = mInfo;
		fightSign.SetActive(mInfo.status == 1);
		// For example, area 2, defender 3 and status 1 give "citymark3fight".
		string tmpSpr = mInfo.city.area == 4 ? "capital" : "citymark";
		tmpSpr += mInfo.defend;
		// Area 4 cities use the capital sprite, with no fight variant.
		if (mInfo.status == 1 && mInfo.city.area != 4)
		{
			tmpSpr += "fight";
		}
		// Only cities in a fight (status 1) can be clicked.
		clickSign.SetActive(mInfo.status == 1);
		pointSign.spriteName = tmpSpr;
	}
}
