/*
 * One slot of a hero collection. show resolves the card's hero and display, and the masks show
 * whether the slot is filled or the card is in the bag. A click asks for confirmation, then sends
 * a Collect_set request to insert (type 1) or remove (type 2) the card at id and pos.
 */
using UnityEngine;
using System;
using LitJson;

public class CollectHeroItem : BaseMonoBehaviour {

	public HeroBox hero;

	public UILabel nameTxt;

	public UISprite major;

	public GameObject mask1;
	
	public GameObject mask2;
	
	private ItemInfo _info;

	public int id ;

	public int pos ;

	public bool has = false;
	// Use this for initialization
	public void Awake () {
		UIEventListener.Get(gameObject).onClick = ButtonClick;
	}

	private void ButtonClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		JsonData data = new JsonData();
		// A filled slot offers removal; an empty slot offers insertion only when the card is in
		// the bag, i.e. mask1 is active.
		if(has)
		{
			Dialog.show("提示" , "是否将"+nameTxt.text+"卸载？\n(卸载后勇者卡将回到背包)" , delegate(bool yes) {
				if(yes)
				{
					data["type"] = 2;
					data["id"] = id;
					data["pos"] = pos;
					Socket.Send(CMD.Collect_set , data);
				}
			});
		}else
		{
			if(mask1.activeSelf)
			{
				Dialog.show("提示" , "是否将"+nameTxt.text+"镶嵌到此处？\n(镶嵌后可以随时取下勇者卡，请放心)" , delegate(bool yes) {
					if(yes)
					{
						data["type"] = 1;
						data["id"] = id;
						data["pos"] = pos;
						Socket.Send(CMD.Collect_set , data);
					}
				});
			}
		}
	}

	public void show(ItemInfo info , int sid , int spos)
	{
		_info = info;
		id = sid;
		pos = spos;
		// The hero id is the second colon-separated part of loot_id, e.g. "a:12" gives 12.
		int heroID = System.Convert.ToInt32(StringUtil.Split(info.baseInfo.loot_id , ":")[1]);
		hero_info hInfo = (hero_info)Cache.HeroList[heroID];
		major.spriteName = HeroConstants.getMajor(hInfo);
		hero.show(info, true);
		nameTxt.text = ItemConstants.getColorNameByQuality(info);
		gameObject.SetActive(true);
		mask1.SetActive(Data.bag.getItemCount(info.sysid) > 0);
		mask2.SetActive(!mask1.activeSelf);

		update();
	}

	public void update()
	{
		if(_info == null || Data.collect == null)
		{
			return;
		}
		// A filled slot hides both masks; otherwise mask1 shows when the bag holds the card and
		// mask2 shows when it does not.
		has = Data.collect.checkHas(id , pos);
		if(has)
		{
			mask1.SetActive(false);
			mask2.SetActive(false);
		}else
		{
			mask1.SetActive(Data.bag.getItemCount(_info.sysid) > 0);
			mask2.SetActive(!mask1.activeSelf);
		}
	}

	public void updateHero(int type)
	{
		if(type == 1)
		{
			mask1.SetActive(false);
			mask2.SetActive(false);
		}else
		{
			mask1.SetActive(true);
			// mask1 was just activated, so this always hides mask2.
			mask2.SetActive(!mask1.activeSelf);
		}
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
