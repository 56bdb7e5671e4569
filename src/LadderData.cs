/*
 * Holds one player's ladder state from server JSON and turns its raw JsonData arrays into typed
 * lists. init converts members and events, then calls initCardInfo, which looks each card id up in
 * Cache.ladderCardList. checkCard and getMember search the lists that init builds, so init must
 * run before them. Ranking, battle logs and card history arrive separately and are parsed by their
 * own init methods.
 */
using System.Collections;
using LitJson;

public class LadderData : BaseData
{

	public LadderData()
	{

	}

	public int id { get; set;}
	public string playerid { get; set;}
	public int gid { get; set;}
	public int change { get; set;}
	public int rank { get; set;}
	public int last_id { get; set;}
	public int last_gid { get; set;}
	public int last_rank { get; set;}
	public int reward { get; set;}

	public int cd { get; set;}
	public JsonData[] events{ get; set;}
	public JsonData[] members{ get; set;}
	public JsonData[] cards{get;set;}
	public int cardid{get;set;}
	
	
	public class Event
	{
		public Event(){}
		
		public int done{ get; set;}
		public int id{ get; set;}
		public string from { get; set;}
		public string fromName{get;set;}
		public int quality{get;set;}
		public string mod{get;set;}
		public int cardid{get;set;}
		public int time{get;set;}
	}
	public class Member
	{
		public Member(){}
		public string id{get;set;}
		public string name{get;set;}
		public int level{get;set;}
		public string mod{get;set;}
		public int quality{get;set;}
		public int rank{get;set;}
		public int good{get;set;}
		public int bad{get;set;}
		public int cpi{get;set;}
		public string sign{get;set;}
		public int pc{get;set;}
		public string uname{get;set;}
		
	}
	
	public class RankMember
	{
		public RankMember(){}
		public string id{get;set;}
		public string name{get;set;}
		public int level{get;set;}
		public string mod{get;set;}
		public int cpi{get;set;}
		public int hurt{get;set;}
		
		public int quality{get;set;}
		public int win{get;set;}
		
	}
	
	public class CardHis
	{
		public CardHis(){}
		
		public int type{get;set;}
		public string name{get;set;}
		public int cardid{get;set;}
		public int time{get;set;}
		
	}

	public ArrayList eventsList;

	public ArrayList membersList;

	public ArrayList rankList;
	public ArrayList cardList;
	public ArrayList logList;
	public ArrayList cardHisList;
	public int nowCardId;
	public int cardRest;
	public ladder_card nowCardInfo;


	/// <summary>
	/// members and events must both be non-null before this runs, since their Length is read
	/// without a check; each call replaces the previous lists.
	/// </summary>
	public void init()
	{
		membersList = new ArrayList();
		for (int i = 0; i < members.Length; i++)
		{
			Member mem = json2info<Member>(members[i]);
			membersList.Add(mem);
		}
		
		eventsList = new ArrayList();
		for (int i = 0; i < events.Length; i++)
		{
			Event ev = json2info<Event>(events[i]);
			eventsList.Add(ev);
		}

		initCardInfo();

	}


	/// <summary>
	/// The first id in cards is the current card and the array length is how many remain. For cards
	/// [7, 3, 9] this gives nowCardId 7, cardRest 3 and three ladder_card entries in cardList, in
	/// that order. Null or empty cards leave cardList empty and both counters at 0, and nowCardInfo
	/// keeps its old value.
	/// </summary>
	public void initCardInfo()
	{
		cardList = new ArrayList ();
		if (cards != null && cards.Length != 0)
		{
			nowCardId = (int)cards[0];
			cardRest = cards.Length;
			nowCardInfo = (ladder_card)Cache.ladderCardList[nowCardId];
			
			for (int i = 0; i < cards.Length; i++)
			{
				int cardId = (int)cards[i];
				ladder_card card = (ladder_card)Cache.ladderCardList[cardId];
				cardList.Add(card);
			}
		}
		else
		{
			nowCardId = 0;
			cardRest = 0;
		}
	}

	//check if card has this bad effect
	public bool checkCard(int bad)
	{
		// Stops at the first card whose debuff equals bad; an empty cardList gives false.
		for (int i=0; i < cardList.Count; i++)
		{
			ladder_card card = (ladder_card)cardList[i];
			if (card.debuff == bad)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first member whose id equals mId as a string, or null when none does.
	/// </summary>
	public Member getMember(string mId)
	{
		
		for (int j = 0; j < membersList.Count; j++)
		{
			Member mem = (Member)membersList[j];
			if (mem.id == mId)
			{
				return mem;
			}
		}
		return null;
	}

	
	public void initRankData(JsonData rankMsg)
	{
		// Round-trips the message through JSON text so it can be read back as a JsonData array, so
		// rankMsg must hold a JSON array.
		string str_msg = rankMsg.ToJson();
		JsonData[] rankMembers = JsonMapper.ToObject<JsonData[]>(str_msg);
		rankList = new ArrayList ();

		foreach (var v in rankMembers)
		{
			RankMember rm = json2info<RankMember>(v);
			rankList.Add(rm);
		}
	}

	
	/// <summary>
	/// last_rank 5 with reward 0 gives true, while last_rank 0 or any nonzero reward gives false.
	/// </summary>
	public bool getCanReward()
	{
		if (last_rank != 0 && reward == 0) {
			return true;
		}else{
			return false;
		}
	}


	public void initLogs(JsonData msgs)
	{
		logList = new ArrayList();
		for (int i = 0; i < msgs.Count; i++) {
			// Ladder battle records reuse the replay entry type from ArenaData.
			ArenaData.ReplayList record = json2info<ArenaData.ReplayList> (msgs [i]);
			logList.Add (record);
		}
	}
	public void initCardLogs(JsonData msgs)
	{
		// Each call discards the previous history and rebuilds it from msgs in order.
		cardHisList = new ArrayList();
		for (int i = 0; i < msgs.Count; i++) {
			CardHis record = json2info<CardHis> (msgs [i]);
			cardHisList.Add (record);
		}
	}
	
}
