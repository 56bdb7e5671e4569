using System;
using System.Collections;

/// <summary>
/// 好友竞技数据
/// </summary>
public class FirendFightData : BaseData
{
	public ArrayList playerList;

	public FirendFightData ()
	{
	}

	/// <summary>
	/// 剩余过期时间
	/// </summary>
	public int expire{ get; set; }

	/// <summary>
	/// 胜利次数
	/// </summary>
	public int win_num{ get; set; }

	/// <summary>
	/// 挑战次数
	/// </summary>
	public int fight_num{ get; set; }

	/// <summary>
	/// 第一名玩家UID
	/// </summary>
	public LitJson.JsonData reward_first{ get; set; }

	/// <summary>
	/// 刷新次数
	/// </summary>
	public int refresh_num{ get; set; }

	/// <summary>
	/// 好友列表
	/// </summary>
	public LitJson.JsonData[] list{ get; set; }

	/// <summary>
	/// 奖励数据
	/// </summary>
	public LitJson.JsonData reward{ get; set; }

	/// <summary>
	/// 鼓舞次数
	/// </summary>
	public int inspire{ get; set; }

	/// <summary>
	/// 数据初始化
	/// </summary>
	public void init ()
	{
		playerList = new ArrayList ();
		// list must not be null; there is no guard here, unlike FirendData.
		for (int i=0; i< list.Length; i++) {
			playerList.Add (json2info <FightList> (list [i]));
		}
	}

	/// <summary>
	/// 查询当前胜利领奖是否领取 1领取了 0.未领取
	/// </summary>
	public bool getRewardTaken (int count)
	{
		if (reward == null) {
			return true;
		}
		IDictionary list = reward;
		// Keys in the reward map are strings, so the int is turned into text before the lookup.
		return list.Contains (count + string.Empty);
	}
}

public class FightList
{
	//"id","name" :"game1","level":1,"mod":"101_1","cpi":23,”robot“:90001,"died":0/1
	public string id{ get; set; }

	public string name{ get; set; }

	public int level{ get; set; }

	public string mod{ get; set; }

	public int cpi{ get; set; }

	public int robot{ get; set; }

	public int died{ get; set; }

	public int quality{ get; set; }
}
