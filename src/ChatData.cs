using System.Collections;
using LitJson;

/// <summary>
/// 聊天数据: each channel's lines (null until its logs are loaded) and the red packet on offer.
/// </summary>
public class ChatData : BaseData
{
	//世界
	public ArrayList msgList;
	//国家
	public ArrayList familyList;
	//私聊: no logs to load, whispers arrive as they are sent
	public ArrayList priList = new ArrayList ();
	//骑士团
	public ArrayList knightList;
	//红包
	public RedPacketInfo redPacketInfo = new RedPacketInfo ();

	/// <summary>
	/// 聊天记录, by channel: {"1": [msg, ...], ...}
	/// </summary>
	public JsonData logs{ get; set; }

	public void initData (JsonData data)
	{
		logs = data;
	}

	/// <summary>
	/// Each channel that the logs name gets its lines anew.
	/// </summary>
	public void init ()
	{
		foreach (string key in logs.Keys) {
			ArrayList list = new ArrayList ();
			for (int i = 0; i < logs [key].Count; i++) {
				list.Add (json2info<Msg> (logs [key] [i]));
			}
			setList (System.Convert.ToInt32 (key), list);
		}
	}

	/// <summary>
	/// A new line joins its channel, once that channel is loaded.
	/// </summary>
	public void addMsg (Msg info)
	{
		ArrayList list = getList (info.type);
		if (list != null) {
			list.Add (info);
		}
	}

	public void initRedPacketInfo (JsonData data)
	{
		redPacketInfo = json2info<RedPacketInfo> (data);
	}

	ArrayList getList (int type)
	{
		switch (type) {
		case 1:
			return msgList;
		case 2:
			return familyList;
		case 3:
			return priList;
		case 4:
			return knightList;
		}
		return null;
	}

	void setList (int type, ArrayList list)
	{
		switch (type) {
		case 1:
			msgList = list;
			break;
		case 2:
			familyList = list;
			break;
		case 3:
			priList = list;
			break;
		case 4:
			knightList = list;
			break;
		}
	}

	public class Msg
	{
		//频道 1世界 2国家 3私聊 4骑士团
		public int type{ get; set; }

		//发送者, "sys" 为系统
		public string uid{ get; set; }

		public string name{ get; set; }

		public int quality{ get; set; }

		public string mod{ get; set; }

		//国家简称
		public string short_name{ get; set; }

		//骑士团名
		public string uname{ get; set; }

		//国家职位, 0 为无
		public int position{ get; set; }

		public string msg{ get; set; }

		//私聊对象
		public string touid{ get; set; }

		public string toname{ get; set; }

		public int toquality{ get; set; }
	}

	public class RedPacketInfo
	{
		//红包id, 空为没有可抢的红包
		public string id{ get; set; }

		//频道
		public int type{ get; set; }

		//red_packet 配置id
		public int cfgid{ get; set; }

		//分享者
		public string name{ get; set; }

		public int quality{ get; set; }

		//自己可分享的红包配置id, 0 为没有
		public int my{ get; set; }

		public int mycount{ get; set; }
	}
}
