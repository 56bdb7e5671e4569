/*
 * Holds the client-side state of a land war event and turns server JSON into typed objects. init
 * converts the held, top and relation arrays into lists and resets addCount; each other init
 * method handles one kind of response and replaces its own field. The land detail flow is ordered:
 * initLandInfo builds landInfo and its gem list, and updateLandInfo and initOccupy then patch that
 * gem list by gem position, so they need landInfo to exist first. Land and card definitions are
 * resolved from Cache tables by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LandWarData : BaseData
{
	public LandWarData()
	{
		
	}

	public int agree { get; set;}
	
	//是否跨服
	public int alive { get; set;}
	
	//活动是否开启 0:未开启 1:开启
	public int open { get; set;}
	
	//活动开启时间 外服不用
	public int open_time { get; set;}
	
	//奖励发放 0:结盟未发放 1:占领未发放 2:发放完毕
	public int step { get; set;}
	
	//占领英雄列表
	public JsonData[] held { get; set;}
	public List<Held> heldList;
	
	//进入前三名联盟列表
	public JsonData[] top { get; set;}
	public List<TopPlayer> topList;
	
	//与您敌对对手
	public JsonData[] relation { get; set;}
	public List<relationInfo> relationList;
	
	/// <summary>
	/// Reset to 0 by init.
	/// </summary>
	public int addCount;
	
	//推进攻击数
	public int add { get; set; }
	
	//你的联盟排名
	public int myrank { get; set;}
	
	//活动剩余时间
	public int remain { get; set;}
	
	//跨服活动结束时间
	public int endTime { get; set;}
	
	//所属区
	public int zone { get; set;}
	
	//活动进行到第几天
	public int open_day { get; set;}
	
	//英雄剩余血量百分比加成
	public int addPer;
	
	/// <summary>
	/// held, top and relation must all be non-null, as their Length is read directly; each typed
	/// list keeps the server order.
	/// </summary>
	public void init()
	{
		heldList = new List<Held>();
		for(int i = 0; i < held.Length; i++)
		{
			heldList.Add(json2info<Held>(held[i]));
		}
		
		topList = new List<TopPlayer>();
		for(int i = 0; i < top.Length; i++)
		{
			topList.Add(json2info<TopPlayer>(top[i]));
		}
		
		relationList = new List<relationInfo>();
		for(int i = 0; i < relation.Length; i++)
		{
			relationList.Add(json2info<relationInfo>(relation[i]));
		}
		
		addCount = 0;
	}
	
	//遗迹战占领排行
	public List<OccupyInfo> occupyList;
	/// <summary>
	/// msg is indexed as a JSON array; each element becomes an OccupyInfo and the previous list is
	/// discarded.
	/// </summary>
	public void initOccupyList(JsonData msg)
	{
		occupyList = new List<OccupyInfo>();
		
		for(int i = 0; i < msg.Count; i++)
		{
			OccupyInfo mInfo = json2info<OccupyInfo>(msg[i]);
			occupyList.Add(mInfo);
		}
	}
	
	public class OccupyInfo
	{
		public OccupyInfo(){}
		
		public int id{get;set;}
		public string owner{get;set;}
		public string owner_short{get;set;}
	}
	
	//排名个人信息列表
	public List<PersonRankInfo> personRankList;
	/// <summary>
	/// Same array shape as initOccupyList, producing one PersonRankInfo per element in server
	/// order.
	/// </summary>
	public void initPersonRankList(JsonData msg)
	{
		personRankList = new List<PersonRankInfo>();
		
		for(int i = 0; i < msg.Count; i++)
		{
			PersonRankInfo mInfo = json2info<PersonRankInfo>(msg[i]);
			personRankList.Add(mInfo);
		}
	}
	
	public class PersonRankInfo
	{
		public PersonRankInfo(){}
		
		public string uid{get;set;}
		public int rank{get;set;}
		public string role_name{get;set;}
		public int quality{get;set;}
		public string mod{get;set;}
		public int score{get;set;}
		public string union_name{get;set;}
	}
	
	//联盟排名列表
	public List<KnightRankInfo> knightRankList;
	/// <summary>
	/// Same array shape again; each element becomes a KnightRankInfo and the old list is replaced.
	/// </summary>
	public void initKnightRankList(JsonData msg)
	{
		knightRankList = new List<KnightRankInfo>();
		
		for(int i = 0; i < msg.Count; i++)
		{
			KnightRankInfo mInfo = json2info<KnightRankInfo>(msg[i]);
			knightRankList.Add(mInfo);
		}
	}
	
	public class KnightRankInfo
	{
		public KnightRankInfo(){}
		
		public string id{get;set;}
		public int rank{get;set;}
		public string name{get;set;}
		public string short_name{get;set;}
		public int score{get;set;}
		public int score_percent{get;set;}
		public int gem{get;set;}
	}
	
	//遗迹列表
	public List<LandListInfo> landInfoList;
	/// <summary>
	/// Each land's own top array is expanded into its landTopList before the land is added, so
	/// every LandListInfo in the result carries both the raw and the typed top entries.
	/// </summary>
	public void initLandList(JsonData msg)
	{
		landInfoList = new List<LandListInfo>();
		
		for(int i = 0; i < msg.Count; i++)
		{
			LandListInfo mInfo = json2info<LandListInfo>(msg[i]);
			mInfo.landTopList = new List<LandTopInfo>();
			for(int j = 0; j < mInfo.top.Length; j++)
			{
				LandTopInfo lInfo = json2info<LandTopInfo>(mInfo.top[j]);
				mInfo.landTopList.Add(lInfo);
			}
			landInfoList.Add(mInfo);
		}
	}
	
	public class LandListInfo
	{
		public LandListInfo(){}
		
		public int id{get;set;}
		public string owner{get;set;}
		public string owner_short{get;set;}
		public int rank{get;set;}
		public int percent{get;set;}
		public int held{get;set;}
		public JsonData[] top{get;set;}
		/// <summary>
		/// Filled by initLandList from top, not read from the JSON.
		/// </summary>
		public List<LandTopInfo> landTopList;
	}
	
	public class LandTopInfo
	{
		public LandTopInfo(){}
		
		public string name{get;set;}
		public string short_name{get;set;}
		public int rank{get;set;}
		public int percent{get;set;}
	}
	
	//遗迹详细信息
	public LandInfo landInfo;
	/// <summary>
	/// landInfo.id keys the land definition and card_id keys the card definition in their Cache
	/// tables; gems and card_logs must be non-null arrays.
	/// </summary>
	public void initLandInfo(JsonData msg)
	{
		landInfo = json2info<LandInfo>(msg);
		landInfo.gemsList = new List<Gem>();
		landInfo.land = (union_war_land)Cache.UnionWarLandList[landInfo.id];
		landInfo.card = (union_war_card)Cache.UnionWarCardList[landInfo.card_id];
		
		for(int i = 0; i < landInfo.gems.Length; i++)
		{
			landInfo.gemsList.Add(json2info<Gem>(landInfo.gems[i]));
		}
		
		landInfo.cardLogList = new List<CardLog>();
		for(int i = 0; i < landInfo.card_logs.Length; i++)
		{
			landInfo.cardLogList.Add(json2info<CardLog>(landInfo.card_logs[i]));
		}
	}
	
	//占领通知刷新遗迹信息
	public void updateLandInfo(JsonData msg)
	{
		// The parsed message goes into a local that hides the landInfo field, so only matching
		// gems change and the rest of the stored detail stays as it was.
		LandInfo landInfo = json2info<LandInfo>(msg);
		
		for(int i = 0; i < landInfo.gems.Length; i++)
		{
			Gem mGem = json2info<Gem>(landInfo.gems[i]);
			// Matches by pos and copies only score and gem: an incoming gem at pos 2 with score 40
			// sets the stored pos-2 gem's score to 40, while its hp, owner and other fields stay.
			// Incoming positions with no stored gem are dropped.
			for(int j = 0; j < this.landInfo.gemsList.Count; j++)
			{
				Gem mg = this.landInfo.gemsList[j];
				if(mGem.pos == mg.pos)
				{
					mg.score = mGem.score;
					mg.gem = mGem.gem;
					break;
				}
			}
		}
	}
	
	//石柱占领通知逻辑处理
	public Gem initOccupy(JsonData msg)
	{
		// Unlike updateLandInfo, the whole stored Gem at the same pos is replaced by the new
		// object, so owner, hp and every other field change with it. The parsed gem is returned
		// whether or not a position matched.
		Gem gem = json2info<Gem>(msg);
		for(int j = 0; j < landInfo.gemsList.Count; j++)
		{
			Gem mg = landInfo.gemsList[j];
			if(gem.pos == mg.pos)
			{
				landInfo.gemsList[j] = gem;
				break;
			}
		}
		return gem;
	}
	
	
	//卡牌列表
	public CardInfo cardInfo;
	public void initCardInfo(JsonData msg)
	{
		// target must be non-null; each entry becomes a CardTarget in server order.
		cardInfo = json2info<CardInfo>(msg);
		cardInfo.targetList = new List<CardTarget>();
		for(int i = 0; i < cardInfo.target.Length; i++)
		{
			CardTarget mTarget = json2info<CardTarget>(cardInfo.target[i]);
			cardInfo.targetList.Add(mTarget);
		}
		
		// Starts empty, so a null cards object leaves no entries.
		cardInfo.cardList = new Dictionary<int, CardMsg>();
		
		if(cardInfo.cards != null)  //cards中卡牌 id -> count,如果count=0的卡牌不会发回
		{
			// cards is read as a JSON object whose keys are card ids as text and whose values are
			// counts; {"12": 2} yields a CardMsg with id 12, count 2 and the definition from
			// Cache.UnionWarCardList[12].
			foreach(System.Collections.DictionaryEntry de in (System.Collections.IDictionary)cardInfo.cards)
			{
				int id = Convert.ToInt32(de.Key.ToString());
				int count = Convert.ToInt32(de.Value.ToString());
				CardMsg cardMsg = new CardMsg()
				{
					id = id,
					count = count,
					card = (union_war_card)Cache.UnionWarCardList[id]
				};
				cardInfo.cardList.Add(id, cardMsg);
			}
		}
	}
	
	public class CardTarget
	{
		public CardTarget(){}
		
		public string id{get;set;}
		public string name{get;set;}
		public string short_name{get;set;}
		public string league{get;set;}
		public int buff{get;set;}
		public int debuff{get;set;}
		
		public JsonData cards{get;set;}
	}
	
	public class CardMsg
	{
		public CardMsg(){}
		
		public int id{get;set;}
		public int count{get;set;}
		public union_war_card card{get;set;}
	}
	
	public class CardInfo
	{
		public CardInfo(){}
		
		public JsonData cards{get;set;}
		public JsonData[] target{get;set;}
		public int relation{get;set;}
		public int add{get;set;}
		public List<CardTarget> targetList;
		/// <summary>
		/// Keyed by card id; built by initCardInfo from cards.
		/// </summary>
		public Dictionary<int, CardMsg> cardList;
		public union_war_card card;
	}
	
	//使用卡牌信息
	public class UseCardInfo
	{
		public UseCardInfo(){}
		
		public int id{get;set;}
		public string from{get;set;}
		public string fname{get;set;}
		public string fshort_name{get;set;}
		public string to{get;set;}
		public string tname{get;set;}
		public string tshort_name{get;set;}
	}
	
	//卡牌记录
	public class CardLog
	{
		public CardLog(){}
		
		public string id{get;set;}
		public string name{get;set;}
		public int type{get;set;}
		public int num{get;set;}
	}
	
	//遗迹战斗报告列表
	public LandReportInfo reportInfo;
	public void initLandReport(JsonData msg)
	{
		// reports must be non-null; the typed list is attached to the same object that holds the
		// raw array.
		reportInfo = json2info<LandReportInfo>(msg);
		reportInfo.reportList = new List<LandReport>();
		
		for(int i = 0; i < reportInfo.reports.Length; i++)
		{
			reportInfo.reportList.Add(json2info<LandReport>(reportInfo.reports[i]));
		}
	}
	
	public class LandReportInfo
	{
		public LandReportInfo(){}
		
		public JsonData[] reports{get;set;}
		public List<LandReport> reportList;
	}
	
	public class LandReport
	{
		public LandReport(){}
		
		public int id{get;set;}
		public string name{get;set;}
		public string short_name{get;set;}
	}
	
	public class LandBalance
	{
		public LandBalance(){}
		
		public int id{get;set;}
		public int type{get;set;}
		public string name{get;set;}
		public string short_name{get;set;}
	}
	
	//联盟战联盟列表
	public UnionInfo unionInfo;
	
	public void initUnionInfo(JsonData msg)
	{
		// list must be non-null; each entry becomes a UnionList kept in server order on the parsed
		// object.
		unionInfo = json2info<UnionInfo>(msg);
		unionInfo.unionList = new List<UnionList>();
		
		for(int i = 0; i < unionInfo.list.Length; i++)
		{
			unionInfo.unionList.Add(json2info<UnionList>(unionInfo.list[i]));
		}
	}
	
	public class UnionInfo
	{
		public UnionInfo(){}
		
		public int type{get;set;}
		public JsonData[] list{get;set;}
		public List<UnionList> unionList;
	}
	
	public class UnionList
	{
		public UnionList(){}
		
		public string id{get;set;}
		public string name{get;set;}
		public string short_name{get;set;}
		public int num{get;set;}
		public int state{get;set;}
	}
	
	//-------------------------------- game -------------------------------------
	//石柱信息
	public class Gem
	{
		public Gem(){}
		
		public int id{get;set;}
		public int pos{get;set;}
		public int quality{get;set;}
		public int total{get;set;}
		public int gem{get;set;}
		public int hp{get;set;}
		public int hp_max{get;set;}
		public int time{get;set;}
		public string owner{get;set;}
		public string rmod{get;set;}
		public string rname{get;set;}
		public int rquality{get;set;}
		public string union_id{get;set;}
		public string uname{get;set;}
		public int score{get;set;}
		
		/**
		 * 	1 飞行道具可用
		 * 	2 飞行道具生效, 不可用
		 * 	3 飞行道具已生效, 不可用
		 * */
		public int fly{get;set;}
	}
	
	//遗迹信息
	public class LandInfo
	{
		public LandInfo(){}
		
		public int id{get;set;}
		
		//所携带的卡牌
		public int card_id{get;set;}
		/// <summary>
		/// land and card are not read from JSON; initLandInfo looks them up in Cache by id and
		/// card_id.
		/// </summary>
		public union_war_land land;
		public union_war_card card;
		
		public int card_used{get;set;}
		public int card_expire{get;set;}
		
		//占领人
		public string first{get;set;}
		public int first_gem{get;set;}
		public int first_score{get;set;}
		
		//个人信息
		public string my{get;set;}
		public int my_rank{get;set;}
		public int my_gem{get;set;}
		public int my_score{get;set;}
		
		//遗迹战斗CD
		public int fire_cd{get;set;}
		
		//进攻时 石柱进度加速
		public int speed{get;set;}
		
		//战斗人数限制
		public int limit{get;set;}
		
		public JsonData[] card_logs{get;set;}
		public JsonData[] gems{get;set;}
		
		/// <summary>
		/// Filled by initLandInfo from gems and card_logs, and then patched by position by
		/// updateLandInfo and initOccupy.
		/// </summary>
		public List<Gem> gemsList{get;set;}
		public List<CardLog> cardLogList{get;set;}
	}
	
	//击杀排名信息
	public class KillInfo
	{
		public KillInfo(){}
		
		public int id{get;set;}
		public int pos{get;set;}
		public string role_name{get;set;}
		public int score{get;set;}
		public int hp{get;set;}
		public int gem{get;set;}
	}
	
	//敌对关系信息
	public class relationInfo
	{
		public relationInfo(){}
		
		public int pos{get;set;}
		public string id{get;set;}
		public string name{get;set;}
		public int alive{get;set;}
	}
	
	//英雄信息
	public class Held
	{
		public Held(){}
		
		public int id{get;set;}
		public string uname{get;set;}
		public string uname_short{get;set;}
		public string rname{get;set;}
		public int rquality{get;set;}
	}
	
	//前三联盟boss信息
	public class TopPlayer
	{
		public TopPlayer(){}
		
		public string uid{get;set;}
		public int rank{get;set;}
		public string role_name{get;set;}
		public int quality{get;set;}
		public string mod{get;set;}
	}
}
