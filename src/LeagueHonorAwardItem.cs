/*
 * Draws one row of the honor reward list. The row shows a position's icon and name, highlights the
 * position held by the player's league, and fills the ItemBox slots from the position's reward
 * string. Every slot is hidden first, so slots left over from an earlier show call disappear
 * before the grid is repositioned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueHonorAwardItem : BaseMonoBehaviour {
	
	public UISprite rankImg;
	public UILabel rankTxt;
	public ItemBox item1;
	public ItemBox item2;
	public ItemBox item3;
	public ItemBox item4;
	public ItemBox item5;
	public GameObject yellowBox;
	public UIGrid grid;

	private ArrayList itemList;
	
	public void Awake() {
		itemList = new ArrayList() { item1, item2, item3, item4, item5 };
	}
	
	public void show(league_position info) {
		gameObject.SetActive(true);
		rankImg.spriteName = info.position + "icon";
		rankTxt.text = info.name + "奖励";

		yellowBox.SetActive(info.position == Data.league.position);

		for (int i = 0; i < this.itemList.Count; i++) {
			ItemBox item = (ItemBox)this.itemList[i];
			item.gameObject.SetActive(false);
		}

		List<ItemInfo> items = ResInfo.str2itemList(info.reward);
		// The reward string must parse to at most five items, one per ItemBox in itemList.
		for (int j = 0; j < items.Count; j++) {
			ItemBox tempBox = (ItemBox)this.itemList[j];
            tempBox.show(items[j],true);
			tempBox.gameObject.SetActive(true);
		}

		grid.Reposition();
	}
}
