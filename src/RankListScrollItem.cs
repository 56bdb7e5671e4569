/*
 * One ranking row. It shows a medal sprite for the top three or a number otherwise, along with
 * name, level, wins, total damage and head icon, and highlights the row belonging to the current
 * player.
 */
using UnityEngine;

public class RankListScrollItem : BaseMonoBehaviour {
	public UISprite rankImg;
	public UILabel rankTxt;
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel winTxt;
	public UILabel hurtTxt;
	public UISprite icon;
	public GameObject yellowBox;

	public void Awake()
	{
	}
	
	public void show(LadderData.RankMember info,int rank)
	{
		gameObject.SetActive(true);

		// Position 0 shows sprite rank1 with the number hidden; position 4 hides the sprite and
		// shows 5.
		rankImg.gameObject.SetActive(rank < 3);
		int newRank = rank + 1;
		rankTxt.gameObject.SetActive(rank >= 3);
		rankImg.spriteName = "rank" + newRank;
		rankImg.MakePixelPerfect();
		rankTxt.text = newRank + "";
		nameTxt.text =HeroConstants.getHeroName(info.name,info.quality);
		levelTxt.text = info.level+"";
		winTxt.text = info.win+"";
		hurtTxt.text = "累计伤害："+info.hurt+"";
		Res.showHeadIcon(icon,info.mod,true);
		// The highlight shows only when the row's id equals the player's uid.
		yellowBox.gameObject.SetActive(Data.role.uid == info.id);
	}
}
