/*
 * Holds one league's data and builds typed collections from the server's league messages. Each
 * init method reads the message's "list" member and replaces one collection: members, logs and
 * positions keep the list order, while Godness entries go into a table keyed by their id. The
 * empty init does nothing.
 */
using UnityEngine;
using System.Collections;
using LitJson;

//联盟数据
public class LeagueData : BaseData {

	//联盟ID
	public int id{get;set;}
	//联盟等级
	public int level{get;set;}
	//联盟经验
	public int exp{get;set;}
	//联盟boss_id
	public int boss_id{get;set;}
	//联盟Boss伤害记录
	public int boss_max{get;set;}
	//联盟祈福次数
	public int pray_num{get;set;}
	//联盟是否已领取联盟宝库 0 - 未领取 1 - 已领取
	public int is_gift{get;set;}
	//联盟宝库可开启的等级
	public int gift_level{get;set;}
	//成员职位
	public string position{get;set;}
	//联盟今日最大捐献量 
	public long donate_max{get;set;}
	//个人今日捐赠最大值
	public long donate_role_max{get;set;}
	//公会名称
	public string title { get; set;}
	//词缀
	public string short_name { get; set;}
	//公会类型：0普通联盟  1精英联盟
	public string type { get; set;}
	//联盟联系方式
	public string contact { get; set;}
	//会长ID
	public string owner { get; set;}
	//会长名称
	public string owner_name { get; set;}

	//联盟描述
	public string info { get; set;}

	//上次刷新时间
	public int flush_time { get; set;}

	public string killer{get;set;}
	
	//成员列表
	public ArrayList memberList;
	//日志列表
	public ArrayList logList;
	//占位列表
	public ArrayList posList;
	//女神列表
	public Hashtable godnessList;

	//飞奔表中位置1上的成员
	public Position fei1;
	//飞奔表中位置2上的成员
	public Position fei2;

	//飞奔表中位置1上的成员名
	public string feiName;

	public LeagueData()
	{

	}
	
	public void init()
	{
	}

	//成员列表
	public class MemberInfo
	{
		public MemberInfo(){}
		
		public string uid{get;set;}
		public string role_name{get;set;}
		//VIP等级
		public int vip{get;set;}
		//魔星
		public string mod{get;set;}
		//roleLevel
		public int level{get;set;}
		//pos
		public int pos{get;set;}
		//职位
		public int position{get;set;}
		//是否已登录
		public int online{get;set;}
		//离线时间戳
		public int time{get;set;}
		//当前联盟捐献
		public int point{get;set;}
		//品质
		public int quality{get;set;}
		//当天剩余的捐献值
		public int daily_point{get;set;}
	}
	
	public class Message
	{
		public Message(){}
		
		public string msg{get;set;}
		public string time{get;set;}
	}
	
	//占位信息
	public class Position
	{
		public Position(){}
		
		public string uid{get;set;}
		public string role_name{get;set;}
		public int level{get;set;}
		public string mod{get;set;}
		public int quality{get;set;}
		public int pos{get;set;}
		public int order{get;set;}
	}
	
	public class Godness
	{
		public Godness(){}
		
		public int id{get;set;}
		public int level{get;set;}
		public int exp{get;set;}
		public JsonData effect{get;set;}
	}

	/// <summary>
	/// jsonData must carry a "list" array; each element becomes a MemberInfo, in order.
	/// </summary>
	public void initMembers(JsonData jsonData)
	{
		JsonData lists = jsonData["list"];
		memberList = new ArrayList();
		for (int i = 0; i < lists.Count; i++) 
		{
			MemberInfo memInfo = json2info<MemberInfo> (lists[i]);
			memberList.Add (memInfo);
		}
	}
	
	public void initLogs(JsonData jsonData)
	{
		// Same "list" array shape; each element becomes a Message and the previous log list is
		// discarded.
		JsonData lists = jsonData["list"];
		logList = new ArrayList();
		for (int i = 0; i < lists.Count; i++) 
		{
			Message message = json2info<Message> (lists[i]);
			logList.Add (message);
		}
	}
	
	public void initGodness(JsonData jsonData)
	{
		// Here "list" is read as a JSON object, and its values, not its keys, become Godness
		// entries stored under their own id.
		JsonData lists = jsonData["list"];
		godnessList = new Hashtable();
		foreach (System.Collections.DictionaryEntry de in (IDictionary)lists)
		{
			Godness godness = json2info<Godness>((JsonData)de.Value) ;
			godnessList.Add(godness.id, godness);
		}
		
		//if not contained, create it
		for (int i = 1; i <= 6; i++)
		{
			// The int keys are boxed, and boxed ints with equal values compare equal, so
			// Contains(i) finds entries added under godness.id. If the server sends ids 2 and 5,
			// ids 1, 3, 4 and 6 are added with default level and exp and a null effect, giving six
			// entries.
			if (!godnessList.Contains(i))
			{
				Godness godness = new Godness();
				godness.id = i;
				godnessList.Add (godness.id, godness);
			}
		}
	}
	
	public void initPosition(JsonData jsonData)
	{
		// Same "list" array shape as initMembers; fei1, fei2 and feiName are not set here.
		JsonData lists = jsonData["list"];
		posList = new ArrayList();
		for (int i = 0; i < lists.Count; i++) 
		{
			Position position = json2info<Position>(lists[i]);
			posList.Add (position);
		}
	}
}
