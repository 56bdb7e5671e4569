/*
 * Shows one wish entry: its text, the author's name formatted by quality, and a background sprite
 * chosen by type 1 to 3; any other type keeps the current sprite.
 */
using UnityEngine;

public class LuckCardItem : BaseMonoBehaviour {
	public UILabel contentTxt;
	public UILabel nameTxt;
	public UISprite typeBg;
	public ActivityData.LuckCardWishInfo _info;

	public void show(ActivityData.LuckCardWishInfo info){
		_info = info;
		contentTxt.text = info.text;
		nameTxt.text = HeroConstants.getHeroName(info.role_name,info.quality);
		switch(info.type){
		case 1:
			typeBg.spriteName = "lan";
			break;
		case 2:
			typeBg.spriteName = "huang";
			break;
		case 3:
			typeBg.spriteName = "feng";
			break;
		default:
			break;
		}
	}
}
