/*
 * Lists the tournament reward rows and sends claims for them. Enabling the panel registers both
 * socket handlers and then requests the list. The list reply fills Data.knightDuel.awardList and
 * rebuilds the rows. A claim reply marks the matching entry claimed, rebuilds the rows and shows
 * the reward items. The handlers are removed on disable, so a hidden panel handles no replies.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The tournament's rewards: one row per reward type with the union that won it, its items from
/// union_tournament_reward, and a claim button while the server marks it claimable.
/// </summary>
public class KnightDuelAwardPanel : BaseMonoBehaviour
{
	public GameObject returnBtn;
	public UIGrid grid;
	public GameObject itemObj;

	public void Awake()
	{
		UIEventListener.Get(returnBtn).onClick=onClick;
		itemObj.SetActive(false);
	}

	public void OnEnable()
	{
		Socket.addCallBack(CMD.UnionRace_getrewardlist,onRewardList);
		Socket.addCallBack(CMD.UnionRace_reward,onReward);
		// The handlers are added before the request, so the reply always finds its callback.
		Socket.Send(CMD.UnionRace_getrewardlist,null,null);
	}

	public void OnDisable()
	{
		Socket.removeCallBack(CMD.UnionRace_getrewardlist,onRewardList);
		Socket.removeCallBack(CMD.UnionRace_reward,onReward);
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}

	private void onRewardList(JsonData msg)
	{
		Data.knightDuel.initAwardList(msg["data"]["list"]);
		showList();
	}

	private void onReward(JsonData msg)
	{
		int id=(int)msg["data"]["id"];
		for(int i=0;i<Data.knightDuel.awardList.Count;i++)
		{
			if(Data.knightDuel.awardList[i].id==id)
			{
				// State 2 is the claimed state that showList labels and disables, and every entry
				// with this id gets it.
				Data.knightDuel.awardList[i].state=2;
			}
		}
		showList();
		// The popup is fed the res string of the claimed id's row in the reward table.
		main.awardGivePanel.show(((union_tournament_reward)Cache.UnionTournamentRewardList[id]).res,true);
	}

	private void showList()
	{
		// The rows are rebuilt from scratch on every call, both after the list reply and after
		// each claim.
		TransformUtils.removeAllChilds(grid.gameObject,true);
		for(int i=0;i<Data.knightDuel.awardList.Count;i++)
		{
			KnightDuelData.AwardInfo info=Data.knightDuel.awardList[i];
			union_tournament_reward reward=(union_tournament_reward)Cache.UnionTournamentRewardList[info.id];
			GameObject obj=NGUITools.AddChild(grid.gameObject,itemObj);
			obj.name="award"+info.id;
			obj.SetActive(true);
			obj.transform.FindChild("nameTxt").GetComponent<UILabel>().text=reward.name;
			obj.transform.FindChild("unionTxt").GetComponent<UILabel>().text=string.IsNullOrEmpty(info.ename)?"待定":"["+info.eshort+"]"+info.ename;
			UIGrid itemGrid=obj.transform.FindChild("itemGrid").GetComponent<UIGrid>();
			ItemBox itemBox=itemGrid.transform.FindChild("itemBox").GetComponent<ItemBox>();
			// The template box inside the row stays hidden, and the visible boxes are copies of
			// it, one per reward entry.
			itemBox.gameObject.SetActive(false);
			List<ItemInfo> resList=ResInfo.str2itemList(reward.res);
			for(int j=0;j<resList.Count;j++)
			{
				GameObject box=NGUITools.AddChild(itemGrid.gameObject,itemBox.gameObject);
				box.name="item"+j;
				box.GetComponent<ItemBox>().show(resList[j],true);
			}
			itemGrid.Reposition();
			UIButton getBtn=obj.transform.FindChild("getBtn").GetComponent<UIButton>();
			// Only state 1 enables the button. States 0 and 2 pick the not-reached and claimed
			// labels.
			getBtn.isEnabled=info.state==1;
			getBtn.transform.FindChild("getTxt").GetComponent<UILabel>().text=info.state==0?"未达成":info.state==1?"领取":"已领取";
			getBtn.name="getBtn"+info.id;
			// info is declared inside the loop body, so each button's lambda sends its own row's
			// id.
			IndexPanel.RegistUIButton(getBtn.gameObject,go=>{
				JsonData data=new JsonData();
				data["id"]=info.id;
				Socket.Send(CMD.UnionRace_reward,data,null);
			});
		}
		grid.Reposition();
	}
}
