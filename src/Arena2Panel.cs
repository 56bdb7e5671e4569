/*
 * Drives the arena screen. While enabled, it registers handlers for the arena socket commands,
 * requests arena info, and binds the score and like displays to data fields; OnDisable undoes
 * those registrations and stops the countdown timer. Replies to info, fight, refresh and box
 * requests all go to onInfoBack, which stores the payload in Data.arena and redraws through
 * show(). show() fills the remaining-challenge count and cost, the player's own card, five
 * opponent slots, the tier title and the next-tier rule, then restarts a once-per-second reward
 * countdown. Button clicks either send a request whose reply returns through these handlers or
 * open a child panel.
 */
using UnityEngine;
using System.Collections;

public class Arena2Panel : BaseMonoBehaviour {
	public GameObject backBtn;
	public GameObject boxBtn;
	public GameObject roundLight;
	
	public UIButton rankBtn;
	public UIButton refreshBtn;
	public UIButton listBtn;
	public UIButton scoreBtn;

	public TipSign reportTip;
	public TipSign allTip;
	public UILabel titleTxt;
	public UILabel luckTxt;
	public UILabel awardCdTxt;
	public UILabel countTxt;
	public UILabel prizeTxt;
	public UILabel tipTxt;
	public UILabel scoreTxt;
	public UISprite titlebg;

	public Arena2PlayerItem selfPlayer;
	public Arena2PlayerItem player1;
	public Arena2PlayerItem player2;
	public Arena2PlayerItem player3;
	public Arena2PlayerItem player4;
	public Arena2PlayerItem player5;

	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btn4;
	public GameObject btn5;
	

	public ReplayListPanel replayPanel;
	public Award2Panel awardPanel;
	public ArenaBoxPanel boxPanel;
	public ArenaRankPanel rankPanel;
	public RankAwardShowPanel rankShowPanel;
	
	/// <summary>
	/// Holds the five opponent slots in display order; show() fills slot i from entry i of
	/// Data.arena.membersList.
	/// </summary>
	public ArrayList playerList;
	/// <summary>
	/// Loaded on the first countdown tick that needs it and reused after that.
	/// </summary>
	setting_info arena_balance_time;
	public void Awake()
	{
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(boxBtn).onClick = onClick;
		UIEventListener.Get(rankBtn.gameObject).onClick = onClick;
		UIEventListener.Get(refreshBtn.gameObject).onClick = onClick;
		UIEventListener.Get(listBtn.gameObject).onClick = onClick;
		UIEventListener.Get(scoreBtn.gameObject).onClick = onClick;

		UIEventListener.Get(btn1).onClick = onClick;
		UIEventListener.Get(btn2).onClick = onClick;
		UIEventListener.Get(btn3).onClick = onClick;
		UIEventListener.Get(btn4).onClick = onClick;
		UIEventListener.Get(btn5).onClick = onClick;

		// Built in Awake, which Unity runs before OnEnable, so the list exists before any info
		// reply reaches show().
		playerList = new ArrayList();
		playerList.Add(player1);
		playerList.Add(player2);
		playerList.Add(player3);
		playerList.Add(player4);
		playerList.Add(player5);
	}

	public void OnEnable()
	{
		// With no Socket, nothing is registered or requested, and OnDisable skips the matching
		// removals.
		if(Socket != null)
		{
			Socket.addCallBack(CMD.Arena_getinfo,onInfoBack);
			Socket.addCallBack(CMD.Arena_fight,onFightBack);
			Socket.addCallBack(CMD.Arena_refresh,onRefreshBack);
			Socket.addCallBack(CMD.Arena_box,onBoxBack);
			Socket.addCallBack(CMD.Arena_reward,onRewardBack);
			Socket.addCallBack(CMD.Arena_getrank,onRankBack);
			Socket.addCallBack(CMD.Arena_new,onNewBack);

			Socket.Send(CMD.Arena_getinfo,null);
			Data.role.bind("arena_point",showScore,true);
			Data.arena.bind("like",showLikeTip,true);
		}
	}

	void showLikeTip(object value)
	{
		allTip.show(Data.arena.like != 0? 0:1,true);
	}

	void showScore(object value)
	{
		scoreTxt.text = "积分："+ StringUtil.formatCount(Data.role.arena_point);
	}

	public void OnDisable()
	{
		// Each removal pairs with a registration in OnEnable, using the same command and handler.
		if(Socket != null)
		{
			Socket.removeCallBack(CMD.Arena_getinfo,onInfoBack);
			Socket.removeCallBack(CMD.Arena_fight,onFightBack);
			Socket.removeCallBack(CMD.Arena_refresh,onRefreshBack);
			Socket.removeCallBack(CMD.Arena_box,onBoxBack);
			Socket.removeCallBack(CMD.Arena_reward,onRewardBack);
			Socket.removeCallBack(CMD.Arena_getrank,onRankBack);
			Socket.removeCallBack(CMD.Arena_new,onNewBack);
			Data.role.unbind("arena_point",showScore);
			Data.arena.unbind("like",showLikeTip);
		}
		// Stops the repeating showCdText call that show() starts.
		CancelInvoke();
	}

	void onNewBack(LitJson.JsonData msg)
	{
		// Lights the report tip, then asks for a refresh; that reply redraws the panel through
		// onInfoBack.
		reportTip.show(1,true);
		Socket.Send(CMD.Arena_refresh,null);
	}

	void onRankBack(LitJson.JsonData msg)
	{
		Data.arena.initRank( msg["data"]["list"]);
		rankPanel.show();
	}

	void onRefreshBack(LitJson.JsonData msg)
	{

		onInfoBack(msg);
	}

	void onRewardBack(LitJson.JsonData msg)
	{
		// Marks the reward as claimed in both rewardInfo and the reward table, so showCdText shows
		// the claimed text once the balance hour has passed.
		Data.arena.rewardInfo.done = 1;
		Data.arena.reward["done"] = 1;
		awardPanel.okBtn.isEnabled = false;
	}
	
	void onBoxBack(LitJson.JsonData msg)
	{
		onInfoBack(msg);
	}
	
	void onFightBack(LitJson.JsonData msg)
	{
		onInfoBack(msg);
	}
	
	void onInfoBack(LitJson.JsonData msg)
	{
		// The payload is stored before init(false) and show(), because show() reads everything
		// from Data.arena.
		Data.arena.initData(msg["data"]);

		Data.arena.init(false);
		show();
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(backBtn == go)
		{
			main.hideArena2Panel();
			main.showIndexPanel();
		}
		else if(boxBtn == go)
		{
			awardPanel.show();
			roundLight.SetActive(false);
		}
		else if(rankBtn.gameObject == go)
		{
			Socket.Send(CMD.Arena_getrank,null);
		}
		else if(listBtn.gameObject == go)
		{
			replayPanel.gameObject.SetActive(true);
		}
		else if(refreshBtn.gameObject == go)
		{
			Socket.Send(CMD.Arena_refresh,null);
		}
		else if(scoreBtn.gameObject == go)
		{
			boxPanel.show();
		}
		else if(btn1 == go)
		{
			rankShowPanel.show(1);
		}
		else if(btn2 == go)
		{
			rankShowPanel.show(2);
		}
		else if(btn3 == go)
		{
			rankShowPanel.show(3);
		}
		else if(btn4 == go)
		{
			rankShowPanel.show(4);
		}
		else if(btn5 == go)
		{
			rankShowPanel.show(5);
		}
	}
	/// <summary>
	/// On confirm, sends Ladder_clearcd; when the check flag is also set, records the arena CD
	/// diamond tip.
	/// </summary>
	private void DialogBack(bool yes , bool check)
	{
		if(yes)
		{
			Socket.Send(CMD.Ladder_clearcd,null);
			if(check)
			{
				Data.addDiamondsTip(DiamondsTip.ArenaCD);
			}
		}
		
	}
	private void show()
	{
		// This flag is cleared as soon as it is seen, so the dialog appears once each time the
		// flag is set.
		if(Data.arena.refresh == 1)
		{
			Data.arena.refresh = 0;
			Dialog.show("提示","您挑战的目标名次已变");
		}
		setting_info freeNumInfo = (setting_info)Cache.SettingInfo["arena_free_num"];
		// Example: a free count of 5 and fight_num of 7 give restCount -2, so the label reads 0/5
		// and the paid branch runs.
		int restCount = System.Convert.ToInt32(freeNumInfo.value)  - Data.arena.fight_num;
		int showRest = restCount > 0 ? restCount :0;
		countTxt.text = "剩余挑战次数："+showRest+"/"+freeNumInfo.value+"";
		luckTxt.text = "今日幸运尾数："+Data.arena.luck;

		if(restCount > 0 )
		{
			prizeTxt.text = "[00ff00]本次挑战免费[-]";
		}
		else
		{
			// Picks the cost entry from the number of fights beyond the free count. restCount 0
			// uses index 1, and -2 uses index 3. Any overrun at or beyond the list's Count is
			// clamped to index Count.
			restCount = Mathf.Abs(restCount);
			restCount = restCount >= Cache.ArenaNumPayList.Count ? Cache.ArenaNumPayList.Count : restCount + 1;
			arena_num_pay  payInfo = (arena_num_pay)Cache.ArenaNumPayList[restCount];
			ItemInfo resInfo = ResInfo.str2item(payInfo.req);
			prizeTxt.text = "本次挑战需要："+ItemConstants.getColorNameByQuality(resInfo) + "x" + resInfo.num;
		}


		// The player's own card is built from role and hero data, not from the member list.
		ArenaData.PlayerInfo info = new ArenaData.PlayerInfo();
		info.role_name = Data.role.role_name;
		info.mod = Data.role.mod;
		info.quality = Data.hero.master.quality;
		info.cpi = Data.role.cpi;
		info.rank = Data.arena.rank;
		selfPlayer.show(info);

		ArrayList ml = Data.arena.membersList;

		int pCount = ml.Count;

		// Rank numbers grow as placing worsens. Shake only when the rank rose since a recorded
		// previous rank: last_rank 10 and rank 12 shake, but last_rank 0 never does. last_rank is
		// updated right away, so each change shakes once.
		bool isShake = Data.arena.rank > Data.arena.last_rank && Data.arena.last_rank != 0;
		Data.arena.last_rank = Data.arena.rank;

		for(int i = 0;i < playerList.Count;i++)
		{
			Arena2PlayerItem script = (Arena2PlayerItem)playerList[i];
			if(i < pCount)
			{
				ArenaData.PlayerInfo pInfo = (ArenaData.PlayerInfo)ml[i];
				script.show(pInfo);
				if(isShake)
				{
					script.showShake();
				}
			}
			else
			{
				// Slots beyond the member count get null.
				script.show(null);
			}
		}

		arena_info aInfo = (arena_info)Cache.ArenaInfoList[Data.arena.id];
		titleTxt.text = aInfo.name;
		// The sprite name is offset by one, so tier id 0 uses title1.
		titlebg.spriteName = "title"+(aInfo.id+1);

		// Looks up the next tier; a null result means the player is already in the highest tier.
		aInfo = (arena_info)Cache.ArenaInfoList[(Data.arena.id+1)];
		if(aInfo != null)
		{
			tipTxt.text = "战力值>"+StringUtil.formatCount(aInfo.cpi_limit) + "的前"+ aInfo.num_limit + "名玩家次日可进入下级竞技场";
		}
		else
		{
			tipTxt.text = "当前是最高等级的竞技场";
		}
		// Fills the label at once. CancelInvoke keeps repeats from stacking, since show() runs
		// again on every reply.
		showCdText();
		CancelInvoke("showCdText");
		InvokeRepeating("showCdText",1,1);

		roundLight.SetActive(Data.arena.getCanReward());
	}

	void showCdText()
	{
		// A claimable reward takes priority over the countdown.
		if(Data.arena.getCanReward())
		{
			awardCdTxt.text = "可领取奖励";
		}
		else
		{
			if(arena_balance_time == null)
			{
				arena_balance_time = (setting_info)Cache.SettingInfo["arena_balance_time"];
			}
			// The reward time is the configured hour on the date of the server-derived local time.
			System.DateTime localTime = StringUtil.ConvertIntDateTime(Data.role.local_time);
			System.DateTime cdTime = localTime.Date.AddHours(System.Convert.ToInt32(arena_balance_time.value));
		
			// Before the balance hour, shows the time left; after it, shows claimable or claimed
			// according to rewardInfo.done.
			if(cdTime > localTime)
			{
				awardCdTxt.text = StringUtil.DateDiff(cdTime,localTime) +"";
			}
			else
			{

				if(Data.arena.rewardInfo.done == 0)
				{
					awardCdTxt.text = "可领取奖励";
				}
				else
				{
					awardCdTxt.text = "已领取奖励";
				}
			}
		}
	}
}
