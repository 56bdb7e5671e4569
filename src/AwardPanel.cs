/*
 * A ladder rank reward panel that acts only for type 1. show() builds, once, the reward tables for
 * the previous and current tier. It lists the previous tier's rewards with an enabled claim button
 * when a reward can be claimed, and otherwise the current tier's rewards as a preview. The claim
 * button sends Ladder_reward.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class AwardPanel : BaseMonoBehaviour {
	public GameObject returnBtn;
	public UIButton okBtn;
	public UILabel rankTxt;
	public UILabel getTxt;
	public AwardScrollView list;
	
	ArrayList lastLadderRank;
	ArrayList nowLadderRank;
	private int _type;

	public void Awake()
	{
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
	}


	public void OnEnable()
	{
		if(Socket != null)
		{

		}
	}

	public void OnDisable()
	{
		if(Socket != null)
		{

		}
	}
	public void Start()
	{
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == okBtn.gameObject)
		{
			// Hides the button and sets reward to 1 locally right after sending, without waiting
			// for a reply.
			if(_type  == 1)
			{
				Socket.Send(CMD.Ladder_reward,null);
				okBtn.gameObject.SetActive(false);	
				Data.ladder.reward = 1;
			}
		}
		else
		{
			this.gameObject.SetActive(false);	
		}
	}

	public void show(int type)
	{
		_type = type;
		if(type  == 1)
		{
			getLadderRankInfo();
			if(Data.ladder.getCanReward())
			{
				showList(lastLadderRank);
				rankTxt.text = "第"+Data.ladder.last_rank+"名";
				okBtn.gameObject.SetActive(true);
				okBtn.isEnabled = true;
			}
			else
			{
				showList(nowLadderRank);
				rankTxt.text = "第"+Data.ladder.rank+"名";
				// In preview mode the button is visible but disabled while reward is 0, and hidden
				// once it has been claimed. getTxt shows whenever the button is hidden.
				okBtn.gameObject.SetActive(Data.ladder.reward == 0);
				okBtn.isEnabled = false;
			}
			getTxt.gameObject.SetActive(!okBtn.gameObject.activeSelf);
		}
	}

	void showList(ArrayList infoList)
	{

		list.removeItems();
		ArrayList al = infoList;
		int count = al.Count;
		for(int i= 0;i<count ;i++)
		{
			ladder_rank_reward item = (ladder_rank_reward)(al[i]);
			list.addItem(item,i);
		}
		list.Reposition();
	}

	void getLadderRankInfo()
	{
		// The lists are built only once, so later shows reuse them even if the ladder id or
		// server_day has changed.
		if(lastLadderRank != null)
		{
			return ;
		}
		Hashtable table = Cache.LadderRankRewardList;
		lastLadderRank = new ArrayList();
		nowLadderRank = new ArrayList();
		
		// By rank, since the row's position picks its medal.
		foreach( DictionaryEntry de in table.Cast<DictionaryEntry>().OrderBy(e => ((ladder_rank_reward)e.Value).start_rank))
		{
			
			ladder_rank_reward item = (ladder_rank_reward)de.Value;
			// With last_id 0, lastLadderRank stays empty. Both lists require server_day within
			// start_day to end_day, inclusive.
			if(Data.ladder.last_id != 0 && item.ladder_rank == Data.ladder.last_id
			   && Data.role.server_day >= item.start_day && Data.role.server_day <= item.end_day)
			{
				lastLadderRank.Add(item);
			}	
			if(item.ladder_rank == Data.ladder.id 
				& Data.role.server_day >= item.start_day && Data.role.server_day <= item.end_day)
			{
				nowLadderRank.Add(item);
			}	
			
		}
	}
}
