/*
 * Stores the player's legion and the data for its screens: the server's scalar fields arrive as
 * properties, and each init method converts one raw JSON array or object into a list of the nested
 * info types with json2info. initKnightData and initKnightInfo read the lands and list properties
 * already set on the object, while the other init methods take the message directly. Each init
 * call replaces its list with a new one. getLeagueColor maps a league id to a colour tag string.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class KnightData : BaseData
{
	/// <summary>
	/// Map id to land id, both parsed from the lands object by initKnightData.
	/// </summary>
	public Dictionary<int, int> landsDic;
	
	public ArrayList knightList;
	
	public ArrayList inviteList;
	
	public ArrayList memberList;
	
	/// <summary>
	/// Filled by initAddInfo with entries in the MemberInfo shape.
	/// </summary>
	public ArrayList addList;
	
	public ArrayList rankList;
	
	public ArrayList shopList;
	
	public KnightData.ViewInfo view;

	public KnightData ()
	{
	}

	public string id{ get; set; }

	public string name{ get; set; }

	public string short_name{ get; set; }

	public int level{ get; set; }

	public int exp{ get; set; }

	public int zone{ get; set; }

	public int next_exp{ get; set; }

	//军团占地数
	public int num{ get; set; }
	
	//军团最大占地数
	public int max{ get; set; }
	
	public string owner{ get; set; }
	
	public string owner_name{ get; set; }
	
	public string group{ get; set; }
	
	public int check{ get; set; }
	
	public string notice{ get; set; }
	
	public int invite_expire{ get; set; }
	
	public LitJson.JsonData lands{ get; set; }
	
	public int invite_num{ get; set; }
	
	public LitJson.JsonData[] list{ get; set; }

	/// <summary>
	/// 我的点赞数
	/// </summary>
	public int like{ get; set; }
	
	/// <summary>
	/// 本军团排名
	/// </summary>
	public int rank{ get; set; }
	
	/// <summary>
	/// 已捐献次数
	/// </summary>
	public int my_max{ get; set; }
	
	/// <summary>
	/// 军团捐献总次数
	/// </summary>
	public int total_max{ get; set; }
	
	/// <summary>
	/// 升级需要捐献次数
	/// </summary>
	public int next_member_max{ get; set; }
	
	/// <summary>
	/// 每日免费次数 0.免费 1.收费
	/// </summary>
	public int shop_free{ get; set; }
	
	/// <summary>
	/// 剩余购买次数
	/// </summary>
	public int shop_buy{ get; set; }
	
	/// <summary>
	/// 捐献物品类型 1金币 2蓝钻
	/// </summary>
	public int type{ get; set; }

	public void initKnightData ()
	{
		landsDic = new Dictionary<int, int> ();
		IDictionary dic = lands;
		IDictionaryEnumerator it = dic.GetEnumerator ();
		// Keys and values are parsed with Convert.ToInt32 from their string forms; a value that is
		// not a whole number makes it throw FormatException.
		while (it.MoveNext()) {
			int mapID = Convert.ToInt32 (it.Key.ToString ());
			int landID = Convert.ToInt32 (it.Value.ToString ());
			landsDic.Add (mapID, landID);
		}
	}

	public void initKnightInfo ()
	{
		knightList = new ArrayList ();
		// Reads the list property, which must be set before this runs.
		for (int i = 0; i < list.Length; i++) {
			KnightData.KnightInfo info = json2info<KnightData.KnightInfo> (list [i]);
			knightList.Add (info);
		}
	}

	public void initInviteInfo (LitJson.JsonData msg)
	{
		inviteList = new ArrayList ();
		// An empty array gives an empty list; earlier contents are discarded, not merged.
		for (int i = 0; i < msg.Count; i++) {
			KnightData.InviteInfo info = json2info<KnightData.InviteInfo> (msg [i]);
			inviteList.Add (info);
		}
	}

	public void initMemberInfo (LitJson.JsonData msg)
	{
		memberList = new ArrayList ();
		for (int i = 0; i < msg.Count; i++) {
			KnightData.MemberInfo info = json2info<KnightData.MemberInfo> (msg [i]);
			memberList.Add (info);
		}
	}

	public void initAddInfo (LitJson.JsonData msg)
	{
		addList = new ArrayList ();
		for (int i = 0; i < msg.Count; i++) {
			// Applicants are parsed as MemberInfo, the same shape as memberList.
			KnightData.MemberInfo info = json2info<KnightData.MemberInfo> (msg [i]);
			addList.Add (info);
		}
	}

	public void initRankInfo (LitJson.JsonData msg)
	{
		// like and rank are overwritten from the same message that carries the ranking rows under
		// "list".
		like = (int)msg ["like"];
		rank = (int)msg ["rank"];
		rankList = new ArrayList ();
		for (int i = 0; i < msg ["list"].Count; i++) {
			KnightData.RankInfo info = json2info<KnightData.RankInfo> (msg ["list"] [i]);
			rankList.Add (info);
		}
	}

	/// <summary>
	/// 初始化兑换商店数据
	/// </summary>
	public void initShopInfo (LitJson.JsonData msg)
	{
		shopList = new ArrayList ();
		for (int i = 0; i < msg.Count; i++) {
			KnightData.ShopInfo info = json2info<KnightData.ShopInfo> (msg [i]);
			shopList.Add (info);
		}
	}

	public void initViewInfo (LitJson.JsonData msg)
	{
		view = json2info<KnightData.ViewInfo> (msg);
		// viewList is built here rather than by json2info: each raw entry of members becomes a
		// MemberInfo, so viewList matches members one to one and in order.
		view.viewList = new List<MemberInfo> ();
		for (int i = 0; i < view.members.Length; i++) {
			KnightData.MemberInfo info = json2info<KnightData.MemberInfo> (view.members [i]);
			view.viewList.Add (info);
		}
	}
	
	public string getLeagueColor (int leagueId)
	{
		
		string color;
		// Ids 1 and 2 get their own tag; every other id, including 0, gets the third, so the
		// result is never null.
		if (leagueId == 1) {
			color = "[00ff00]";
		} else if (leagueId == 2) {
			color = "[ff6441]";
		} else {
			color = "[00E4FF]";
		}
		return color;
	}

	public class KnightInfo
	{
		//"id": "1-1", //军团ID 本服ID 军团流水号
		//"name": "game1",  //军团名
		//"short_name": "100",  //军团简称
		//"level": 1, //军团等级
		//"num": 4, //成员人数
		//"max": 4 //最大人数

		public string id{ get; set; }

		public string name{ get; set; }

		public string short_name{ get; set; }

		public int level{ get; set; }

		public int num{ get; set; }

		public int max{ get; set; }

		public int state{ get; set; }

		public string league{ get; set; }

		public int league_id{ get; set; }
	}

	public class InviteInfo
	{
		//"id": "1", //军团ID 本服ID 军团流水号
		//"name": "game1",  //军团名
		//"short_name": "100",  //军团简称
		//"level": 1, //军团等级
		//"num": 4, //成员人数
		//"max": 4 //最大人数

		public string id{ get; set; }

		public string name{ get; set; }

		public string short_name{ get; set; }

		public int level{ get; set; }

		public int num{ get; set; }

		public int max{ get; set; }
	}

	public class MemberInfo
	{
		//"uid": 1, //用户ID
		//"role_name": "game1", //角色名
		//"level": 200, //用户等级
		//"mod": "ssr1001", //形象
		//"quality": 1, //紫光数
		//"cpi": 363, //战力
		//"pos": 2, //职位 0.会长 1.副会长 2.成员
		//"total": 1, //总贡献值
		//"daily": 1,  //日贡献值
		//"online": 0,  //在线状态 0.在线 1.不在线
		//"time": 0  //离线时间

		public string uid{ get; set; }

		public string role_name{ get; set; }

		public int level{ get; set; }

		public string mod{ get; set; }

		public int quality{ get; set; }

		public int cpi{ get; set; }

		public int pos{ get; set; }

		public int total{ get; set; }

		public int daily{ get; set; }

		public int online{ get; set; }

		public int time{ get; set; }
	}

	/// <summary>
	/// Row shape for rankList; its rank is per row, separate from the rank property set by
	/// initRankInfo.
	/// </summary>
	public class RankInfo
	{
		public string id{ get; set; }

		public string name{ get; set; }

		public string short_name{ get; set; }

		public int level{ get; set; }

		//自己联盟人数
		public int num{ get; set; }

		//本联盟上限
		public int max{ get; set; }

		//联盟星星数
		public int star{ get; set; }

		//联盟长名称哥哥国家
		public string league{ get; set; }

		//联盟的国家ID
		public int league_id{ get; set; }

		//联盟排名
		public int rank{ get; set; }
	}

	/// <summary>
	/// 兑换购买数据
	/// </summary>
	public class ShopInfo
	{
		/// <summary>
		/// 兑换商品id
		/// </summary>
		public int id{ get; set; }

		/// <summary>
		/// 兑换商品状态
		/// </summary>
		public int state{ get; set; }
	}
	
	/// <summary>
	/// Shape of one legion's view; its scalar fields mirror the legion properties at the top of
	/// KnightData.
	/// </summary>
	public class ViewInfo
	{
		//"id":"",
		//"name":"",
		//"short_name":"",
		//"level",1,
		//"exp",1,
		//"next_exp",1,
		//"num",1,
		//"max",1,
		//"owner":"",
		//"owner_name":"",
		//"group":"",
		//"check",1,
		//"notice"":"",
		//"members":list
		
		public string id{ get; set; }
		
		public string name{ get; set; }
		
		public string short_name{ get; set; }
		
		public int level{ get; set; }
		
		public int exp{ get; set; }
		
		public int next_exp{ get; set; }
		
		public int num{ get; set; }
		
		public int max{ get; set; }
		
		public string owner{ get; set; }
		
		public string owner_name{ get; set; }
		
		public string group{ get; set; }
		
		public int check{ get; set; }
		
		public string notice{ get; set; }
		
		public LitJson.JsonData[] members{ get; set; }
		
		/// <summary>
		/// A public field rather than a property, filled only by initViewInfo.
		/// </summary>
		public List<MemberInfo> viewList;
	}
}
