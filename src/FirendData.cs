/*
 * Holds the friend screen's state parsed from the server's JSON. init turns the raw arrays friend,
 * black, bless_in and bless_out, and the notify object, into typed lists. Later messages patch
 * those lists through addFirend, delFirend, removeBlessIn, initBless, initAddFirend and
 * initOnline. The bless-out uid list is shared state: isBlessed reads it to set each friend's
 * bless flag, and FirendCompare sorts on that flag, so the bless-out list must be filled before
 * friends are added.
 */
using System;
using System.Collections;

/// <summary>
/// 好友数据
/// </summary>
public class FirendData : BaseData
{
	/// <summary>
	/// Filled only by initAddFirend; init leaves it untouched.
	/// </summary>
	public ArrayList addFirendList;
	//好友数据
	public ArrayList friendList;
	//请求通知
	public ArrayList notifyList;
	//收到祝福
	public ArrayList blessInList;
	//发出祝福
	public ArrayList blessOutList;
	//在线好友
	public ArrayList onlineList;
	//黑名单
	public ArrayList blackList;

	//发出祝福数量
	public int blessCount;

	public FirendData ()
	{
	}

	/// <summary>
	/// 好友列表
	/// </summary>
	public LitJson.JsonData[] friend{ get; set; }

	/// <summary>
	/// 黑名单
	/// </summary>
	public LitJson.JsonData[] black{ get; set; }

	/// <summary>
	/// 申请通知
	/// </summary>
	public LitJson.JsonData notify{ get; set; }

	/// <summary>
	/// 收到祝福
	/// </summary>
	public LitJson.JsonData[] bless_in{ get; set; }

	/// <summary>
	/// 发出祝福
	/// </summary>
	public LitJson.JsonData[] bless_out{ get; set; }

	/// <summary>
	/// 收到祝福数量
	/// </summary>
	public int bless_in_num{ get; set; }

	/// <summary>
	/// 在线好友
	/// </summary>
	public LitJson.JsonData[] online{ get; set; }

	/// <summary>
	/// 数据初始化
	/// </summary>
	public void init ()
	{
		// These four lists are recreated, so calling init again discards earlier adds and
		// removals; notifyList is recreated further down, while addFirendList and onlineList are
		// kept.
		blessOutList = new ArrayList ();
		blessInList = new ArrayList ();
		friendList = new ArrayList ();
		blackList = new ArrayList ();
		blessCount = 0;

		//发出祝福列表
		if (bless_out != null) {
			// bless_out is read first because isBlessed, used in the friend loop below, looks uids
			// up in blessOutList; each entry is stored in its string form.
			for (int i = 0; i < bless_out.Length; i++) {
				blessOutList.Add (bless_out [i].ToString ());
			}
			blessCount = blessOutList.Count;
		}
		//好友列表
		if (friend != null) {
			for (int i=0; i<friend.Length; i++) {
				FirendInfo friendInfo = json2info <FirendInfo> (friend [i]);
				friendList.Add (friendInfo); 
					
				// bless is 0 for a friend whose uid is already in blessOutList and 1 otherwise;
				// e.g. with blessOutList ["5"], uid "5" gets 0 and uid "6" gets 1.
				friendInfo.bless = isBlessed (friendInfo.uid) ? 0 : 1;
			}
		}
		// Puts not-yet-blessed friends (bless 1) ahead of blessed ones; ArrayList.Sort is not
		// stable, so order within each group is not kept.
		friendList.Sort (new FirendCompare ());

		//申请通知
		notifyList = new ArrayList ();
		if (notify != null) {
			// notify is a JSON object rather than an array, so its entries are walked as key/value
			// pairs and only the values are converted; the keys are dropped.
			IDictionary list = notify;
			foreach (DictionaryEntry de in list) {
				FirendInfo notifyInfo = json2info <FirendInfo> ((LitJson.JsonData)de.Value);
				notifyList.Add (notifyInfo); 
			}
		}

		//收到祝福
		if (bless_in != null) {
			for (int i=0; i<bless_in.Length; i++) {
				BlessInfo blessInfo = json2info <BlessInfo> (bless_in [i]);
				blessInList.Add (blessInfo); 
			}
		}

		//黑名单
		if (black != null) {
			for (int i=0; i<black.Length; i++) {
				FirendInfo friendInfo = json2info <FirendInfo> (black [i]);
				blackList.Add (friendInfo); 
			}
		}
	}

	/// <summary>
	/// 是否已祝福过
	/// </summary>
	public bool isBlessed (string uid)
	{
		// Matches by string equality against the uid strings stored from bless_out or initBless.
		return blessOutList.Contains (uid);
	}

	/// <summary>
	/// 添加好友
	/// </summary>
	public void addFirend (LitJson.JsonData msg)
	{
		// friendList is created lazily so this can run before init, but blessOutList must already
		// exist because isBlessed reads it for each new friend.
		if (friendList == null) {
			friendList = new ArrayList ();
		}
		if (msg != null) {
			// Friends are appended with no check for an existing uid, so a repeated uid gives two
			// entries; the whole list is re-sorted afterwards.
			for (int i=0; i<msg.Count; i++) {
				FirendInfo friendInfo = json2info<FirendInfo> (msg [i]);
				friendList.Add (friendInfo); 
				friendInfo.bless = isBlessed (friendInfo.uid) ? 0 : 1;
			}
		}
		friendList.Sort (new FirendCompare ());
	}

	/// <summary>
	/// 删除好友
	/// </summary>
	public void delFirend (string uid)
	{
		// Removes only the first friend whose uid matches and stops; an unknown uid leaves the
		// list unchanged.
		for (int i=0; i<friendList.Count; i++) {
			FirendInfo info = (FirendInfo)friendList [i];
			if (info.uid == uid) {
				friendList.Remove (info);
				break;
			}
		}
	}

	/// <summary>
	/// 移除收到的祝福
	/// </summary>
	/// <param name="msg">Message.</param>
	public void removeBlessIn (LitJson.JsonData msg)
	{
		if (msg != null) {
			for (int i = 0; i < msg.Count; i++) {
				// For each uid in msg, drops the first received blessing with that uid; breaking
				// right after RemoveAt keeps the index loop valid.
				for (int n = 0; n < blessInList.Count; n++) {
					BlessInfo info = (BlessInfo)blessInList [n];
					if (info.uid == msg [i].ToString ()) {
						blessInList.RemoveAt (n);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// 初始化祝福数据
	/// </summary>
	public void initBless (LitJson.JsonData msg)
	{
		if (blessOutList == null) {
			blessOutList = new ArrayList ();
		}
		// blessCount is reset before counting and stays 0 when msg is null.
		blessCount = 0;
		if (msg != null) {
			for (int i = 0; i < msg.Count; i++) {
				blessOutList.Add (msg [i].ToString ());
			}
			blessCount = blessOutList.Count;
		}
	}

	/// <summary>
	/// 附近的玩家
	/// </summary>
	public void initAddFirend (LitJson.JsonData msg)
	{
		if (addFirendList == null) {
			addFirendList = new ArrayList ();
		}
		// The same list object is reused and cleared, so holders of it see the new contents; a
		// null msg leaves it empty.
		addFirendList.Clear ();
		if (msg != null) {
			for (int i=0; i<msg.Count; i++) {
				FirendInfo friendInfo = json2info<FirendInfo> (msg [i]);
				addFirendList.Add (friendInfo); 
			}
		}
	}

	/// <summary>
	/// 在线好友
	/// </summary>
	public void initOnline (LitJson.JsonData msg)
	{
		if (onlineList == null) {
			onlineList = new ArrayList ();
		}
		// Same reuse-and-clear rule as initAddFirend, with entries converted to Online instead of
		// FirendInfo.
		onlineList.Clear ();
		if (msg != null) {
			for (int i=0; i<msg.Count; i++) {
				Online friendInfo = json2info<Online> (msg [i]);
				onlineList.Add (friendInfo); 
			}
		}
	}

	//发出祝福，可领取的数哪些放先前
	internal class FirendCompare : IComparer
	{
		#region IComparer implementation
		
		public int Compare (object x, object y)
		{
			FirendInfo a = (FirendInfo)x;
			FirendInfo b = (FirendInfo)y;

			// Descending by bless: comparing a blessed a (0) with an unblessed b (1) gives 1 - 0 =
			// 1, so a sorts after b.
			return b.bless - a.bless;
		}
		
		#endregion
	}

	public class FirendInfo
	{
		//"uid": "1", 	主键
		//"role_name": "uid1",	角色名
		//"mod": "ssr1001",	形象
		//"vip": 1,	VIP等级
		//"cpi": 1000,	战力
		//"online": 1594619915	在线时间(0为在线，其他为离线时间)

		public string uid{ get; set; }

		public string role_name{ get; set; }

		public string mod{ get; set; }

		public int vip{ get; set; }

		public int cpi{ get; set; }

		public int online{ get; set; }

		public int quality{ get; set; }

		public int league_id{ get; set; }

		public string league_short{ get; set; }

		/// <summary>
		/// Not among the server fields noted above; init and addFirend set it from isBlessed, with
		/// 1 meaning the uid is not in blessOutList.
		/// </summary>
		public int bless{ get; set; }

		public int login_time{ get; set; }
	}

	public class BlessInfo
	{
		//"uid": "1", 	主键
		//"role_name": "uid1",	角色名
		//"mod": "ssr1001",	形象
		//"vip": 1,	VIP等级
		//"cpi": 1000,	战力
		//"online": 1594619915	在线时间(0为在线，其他为离线时间)
		//"time": 1594619915	赠送时间(时间戳)
		// "settings": 0,	赠送状态(0未领取，1已领取)

		public string uid{ get; set; }

		public string role_name{ get; set; }

		public string mod{ get; set; }

		public int vip{ get; set; }

		public int cpi{ get; set; }

		public int online{ get; set; }

		public int quality{ get; set; }

		public int friend{ get; set; }

		public int time{ get; set; }

		public string settings{ get; set; }

		public int status{ get; set; }
		
		public int league_id{ get; set; }
	}

	public class Online
	{
		//uid: 角色UID vip(vip等级) cpi(战力) quality(红点) short_name(联盟短名) position(位置((0 军团长 1 精英 2 普通)) main(当前状态)

		public string uid{ get; set; }

		public string role_name{ get; set; }

		public string mod{ get; set; }

		public int vip{ get; set; }

		public int cpi{ get; set; }

		public int quality{ get; set; }
		//帮会简短名称
		public string short_name{ get; set; }

		public int position{ get; set; }

		public string main{ get; set; }
	}
}
