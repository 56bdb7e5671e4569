/*
 * One reward row. It shows a medal picked by the row's position, the rank range, a highlight when
 * the player's rank falls in the range, and the reward items in up to four item boxes.
 */
using UnityEngine;
using System.Collections;

public class AwardScrollItem : BaseMonoBehaviour {
	public UISprite rankImg;
	public UILabel rankTxt;
	public ItemBox item1;
	public ItemBox item2;
	public ItemBox item3;
	public ItemBox item4;
	public GameObject yellowBox;
	public GameObject yellowbg;
	public UIGrid grid;
	ArrayList itemList;

	public void show(ladder_rank_reward info ,int rank)
	{
		gameObject.SetActive(true);

		// Positions 0 to 5 map to sprites 1icon to 6icon; position 7 is clamped and also uses
		// 6icon.
		if(rank > 5)
		{
			rank = 5;
		}
		rankImg.spriteName = (rank+1)+"icon";
		rankTxt.text =(info.start_rank==info.end_rank)? "第"+info.start_rank+"名":
			"第"+info.start_rank +"-"+ info.end_rank + "名";
		// Uses last_rank while claimable, matching the list that AwardPanel chose.
		if(Data.ladder.getCanReward())
		{
			yellowBox.SetActive(Data.ladder.last_rank <= info.end_rank && Data.ladder.last_rank >=info.start_rank);
		}
		else
		{
			yellowBox.SetActive(Data.ladder.rank <= info.end_rank && Data.ladder.rank >=info.start_rank);
		}
		yellowbg.SetActive(yellowBox.activeSelf);

		if(itemList == null)
		{
			itemList = new ArrayList(){ item1, item2,item3,item4};
		}

		// Hides all four boxes first, so boxes from an earlier show() don't stay visible when
		// there are fewer items.
		for(int i = 0;i< itemList.Count ;i++)
		{
			ItemBox itemBox = (ItemBox)(itemList[i]);
			itemBox.gameObject.SetActive(false);
		}

		System.Collections.Generic.List<ItemInfo> resList = ResInfo.str2itemList(info.res);

		for(int i = 0;i< resList.Count ;i++)
		{	
			ItemBox itemBox = (ItemBox)(itemList[i]);
			itemBox.show(resList[i],true);	
			itemBox.gameObject.SetActive(true);
		}

		grid.Reposition();
	}
}
