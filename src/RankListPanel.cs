/*
 * A ladder ranking popup. show() writes the tier's promotion and demotion rule from the cache,
 * opens the panel, and rebuilds the list from Data.ladder.rankList in order, passing each entry's
 * position as its rank.
 */
using UnityEngine;
using System.Collections;

public class RankListPanel : BaseMonoBehaviour {
	public GameObject backBtn;
	public RankListScrollView list;
	public UILabel tipTxt;
	
	public void Awake()
	{
		UIEventListener.Get(backBtn).onClick = onClick;

	}
	
	
	public void OnEnable()
	{
		if(Socket != null)
		{
		}
	}
	

	public void OnDisable()
	{
		
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);	
	}

	public void show()
	{
		ladder info = (ladder)(Cache.LadderList[Data.ladder.id]);
		tipTxt.text = info.name+"前"+info.up_num+"名晋级，后"+info.down_num+"名降级，胜场相同按[00ff00]伤害总量[-]排名\n（挑战失败场次中的伤害不计入）";
		gameObject.SetActive(true);	
		list.removeItems();
		
		ArrayList al = Data.ladder.rankList;
		int count = al.Count;
		for(int i= 0;i<count ;i++)
		{
			LadderData.RankMember item = (LadderData.RankMember)(Data.ladder.rankList[i]);
			list.addItem(item,i);
		}
		list.Reposition();
	}
}
