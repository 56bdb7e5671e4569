/*
 * One racer row in the member picker. show fills it from a racer and restores its check from the
 * shared selection in Data.knightDuel. A tap adds or removes the racer there and has the panel
 * recount.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class KnightDuelMemberScrollItem : BaseMonoBehaviour
{
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel cpiTxt;
	public UILabel majorTxt;
	public UISprite icon;
	public UIToggle checkBox;
	public KnightDuelData.RacerInfo _info;
	public KnightDuelMemberPanel panel;
	
	public void Awake()
	{
		UIEventListener.Get(gameObject).onClick=onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		int typeCount=Data.knightDuel.getTypeCount(_info.weapon_type);
		// A tap that would check a racer is ignored once its type already has typeMax chosen, such
		// as 3 of 3; unchecking is always allowed.
		if(typeCount>=_info.typeMax&&!checkBox.value)
		{
			return;
		}
		checkBox.value=!checkBox.value;
		if (checkBox.value)
		{
			Data.knightDuel.addList(_info.weapon_type,new KnightDuelData.MemberInfo(){uid=_info.uid,name=_info.name,quality=_info.quality,pos=_info.pos,weapon_type=_info.weapon_type});
		}
		else
		{
			// Removal matches by name within the weapon type, not by uid.
			Data.knightDuel.removeList(_info.weapon_type,_info.name);
		}
		panel.showCount();
	}
	
	public void show(KnightDuelData.RacerInfo info)
	{
		_info=info;
		gameObject.SetActive(true);
		// The check is restored from the selection, so a row shown again after switching type
		// lists keeps its state.
		checkBox.value=Data.knightDuel.getIsCheck(info.weapon_type,info.name);
		nameTxt.text=HeroConstants.getHeroName(info.name,info.quality);
		// A job with no entry gives null here, and the next line then throws.
		weapon_type_change change=(weapon_type_change)Cache.WeaponTypeChangeList[info.job];
		majorTxt.text="[00ff00]"+change.name+"[-]";
		levelTxt.text=info.level+string.Empty;
		cpiTxt.text=string.Empty+info.cpi+string.Empty;
		Res.showHeadIcon(icon,info.mod,true);
	}
}
