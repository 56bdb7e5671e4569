/*
 * Renders one chat message row. show fills the avatar, name line, rank badge and text from a
 * ChatData.Msg. It also stores the message and the ChatMenu so a later click on the row can open
 * that menu for the sender.
 */
using UnityEngine;

public class ChatScrollItem : BaseMonoBehaviour {

	public GameObject emotion;

	public GameObject redBg;

	public UISprite posBg;

	public BaseAvatar avatar;

	public UILabel nameTxt;

	public UILabel msgTxt;
	
	public UILabel posTxt;

	public ChatData.Msg _info;

	private ChatMenu _menu;
	
	// Use this for initialization
	public void Awake () {
		UIEventListener.Get(gameObject).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Clicks on the local role's own messages do nothing. _menu and _info are set by show, so
		// show must run before the row is clicked.
		if(go == gameObject && _info.uid != Data.role.uid)
		{
			_menu.show(this);
		}
	}


	public void show(ChatData.Msg info , bool self , ChatMenu menu)
	{
		_info = info;
		_menu = menu;

		msgTxt.maxWidth = 435;
		msgTxt.color = Color.white;
		msgTxt.text = "[383838]"+info.msg;
		// The uid "sys" marks a system message, which gets a fixed avatar, a yellow tint on redBg
		// and no rank badge.
		if(info.uid != "sys")
		{
			avatar.show(info.mod);
			string str;
			if(!string.IsNullOrEmpty(info.short_name))
			{
				if(!string.IsNullOrEmpty(info.uname))
				{
					str = HeroConstants.getHeroName("["+info.short_name+"]☆"+info.uname+"☆"+info.name,info.quality);
				}else
				{
					str = HeroConstants.getHeroName("["+info.short_name+"]"+info.name,info.quality);
				}
			}else
			{
				if(!string.IsNullOrEmpty(info.uname))
				{
					str = HeroConstants.getHeroName("☆"+info.uname+"☆"+info.name,info.quality);
				}else
				{
					str = HeroConstants.getHeroName(info.name,info.quality);
				}
			}

			// For type 3 messages the name line built above is replaced. If the local role is the
			// recipient, the sender's name leads the line; otherwise the recipient's name and
			// quality (toname, toquality) are shown.
			if(info.type == 3)
			{
				if(info.touid == Data.role.uid)
				{
					if(!string.IsNullOrEmpty(info.short_name))
					{
						str = HeroConstants.getHeroName("["+info.short_name+"]"+info.name,info.quality);
					}else
					{
						str = HeroConstants.getHeroName(info.name,info.quality);
					}
					str += " 对你说：";
				}else
				{
					if(!string.IsNullOrEmpty(info.short_name))
					{
						str = HeroConstants.getHeroName("["+info.short_name+"]"+info.toname,info.toquality);
					}else
					{
						str = HeroConstants.getHeroName(info.toname,info.toquality);
					}
					str = "你对 "+str+"说：";
				}
			}
			nameTxt.text = str;
			posBg.spriteName = info.position+"icon";
			posBg.gameObject.SetActive(info.position != 0);
			if(info.position != 0)
			{
				league_position linfo = (league_position)Cache.LeaguePositionList[info.position+""];
				// The title's quality falls as position rises, e.g. position 2 colours it at
				// quality 6. The title comes from the cache, keyed by the position as a string.
				posTxt.text = HeroConstants.getHeroName(linfo.name,8-info.position);
			}
			redBg.gameObject.SetActive(self);
		}else
		{
			avatar.show("saber");
			msgTxt.color = Color.white;
			redBg.gameObject.SetActive(true);
			UISprite redSp = redBg.GetComponent<UISprite>();
			redSp.color = Color.yellow;
			nameTxt.text = ItemConstants.getColorNameByQuality("系统君",7);
			posBg.gameObject.SetActive(false);
		}
	}
}
