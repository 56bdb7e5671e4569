/*
 * A confirmation dialog for using the current ladder card on a member. show() stores the target id
 * and event id and fills the text. Every button closes the dialog, but only OK sends Ladder_card
 * with the stored ids.
 */
using UnityEngine;

public class CardOKPanel : BaseMonoBehaviour {
	public GameObject smallCloseBtn;
	public UIButton cancelBtn;
	public UIButton okBtn;
	public UILabel disTxt;
	public UILabel heroNameTxt;
	public UILabel heartTxt;
	public UILabel deadTxt;

	public string sendId;
	public int eventId;

	void Awake()
	{
		UIEventListener.Get(smallCloseBtn).onClick = onClick;
		UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == smallCloseBtn)
		{
		}
		else if(cancelBtn.gameObject == go)
		{
		}
		else if(okBtn.gameObject == go)
		{
			LitJson.JsonData jd = new LitJson.JsonData();
			jd["id"] = sendId;
			jd["evid"] = eventId;
			Socket.Send(CMD.Ladder_card,jd);
		}
		
		gameObject.SetActive(false);
	}
	public void show(LadderData.Member info ,LadderData.Event eInfo = null)
	{
		// Without an event, the event id sent is 0.
		int eid = eInfo == null  ? 0 :eInfo.id;
		show(info.id, eid,info.name,info.quality,info.good,info.bad);
	}
	
	public void show(string id, int eid,string nameStr, int quality, int good, int bad)
	{
		// With no cards left, a tip is shown and the dialog stays closed, keeping the previously
		// stored ids.
		if(Data.ladder.cardRest == 0)
		{
			Tip.show("您已经没有更多卡片",20);
			return ;
		}
		sendId = id;
		eventId = eid;
		gameObject.SetActive(true);	
		heroNameTxt.text = HeroConstants.getHeroName(nameStr,quality);
		ladder_card cardInfo = (ladder_card)(Cache.ladderCardList[Data.ladder.nowCardId]);
		// A debuff card's name is shown in red, others in green.
		string color = cardInfo.debuff == 1 ? "ff0000" :"00ff00";
		disTxt.text = "是否确定将当前拥有的["+ color +"]" + cardInfo.name + "[-]使用给";
		heartTxt.text = good+"";
		deadTxt.text = bad+"";
	}

}
