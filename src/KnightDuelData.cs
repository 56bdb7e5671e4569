/*
 * Holds a legion duel's sign-up and bracket state. initInfo converts the list property into
 * MemberInfo entries grouped into typeList by weapon_type, and converts race1 to race5 into
 * RaceInfo lists. Sign-ups are then changed in memory with addList and removeList, and read back
 * through the count, name and selection methods, which all walk typeList. initAwardList and
 * initRaceList fill the award and opponent lists from their own messages.
 */
using System.Collections.Generic;

/// <summary>
/// 军团的副本数据
/// </summary>
public class KnightDuelData : BaseData
{
	/// <summary>
	/// Uses this class's nested MemberInfo, not KnightData.MemberInfo.
	/// </summary>
	public List<MemberInfo> memberList;

	public List<RaceInfo> race1List;
	
	public List<RaceInfo> race2List;

	public List<RaceInfo> race3List;

	public List<RaceInfo> race4List;

	public List<RaceInfo> race5List;
	
	public List<RacerInfo> racerList;

	public List<AwardInfo> awardList;

	/// <summary>
	/// Buckets by weapon type; initInfo creates keys 1 to 5, and nothing here adds others.
	/// </summary>
	public Dictionary<int, List<MemberInfo>> typeList;

	public KnightDuelData ()
	{
	}

	/// <summary>
	/// 最近一次报名时间
	/// </summary>
	public string last{ get; set; }

	/// <summary>
	/// 距下次战斗时间
	/// </summary>
	public int next_time{ get; set; }

	/// <summary>
	/// 当前时间
	/// </summary>
	public int time{ get; set; }

	/// <summary>
	/// 0.盘面还未倒计时 1.倒计时
	/// </summary>
	public int state{ get; set; }

	/// <summary>
	/// 当前轮
	/// </summary>
	public int round{ get; set; }

	/// <summary>
	/// 0.未出战 1.出战
	/// </summary>
	public int agree{ get; set; }

	/// <summary>
	/// 当前胜利奖励领取情况 0.未领取 1.已领取
	/// </summary>
	public int reward{ get; set; }

	/// <summary>
	/// 成员列表
	/// </summary>
	public LitJson.JsonData[] list{ get; set; }

	public LitJson.JsonData[] race1{ get; set; }
	
	public LitJson.JsonData[] race2{ get; set; }

	public LitJson.JsonData[] race3{ get; set; }

	public LitJson.JsonData[] race4{ get; set; }

	public LitJson.JsonData[] race5{ get; set; }

	public void initInfo ()
	{
		typeList = new Dictionary<int, List<MemberInfo>> ();
		// The buckets are made before members are read, so each member's weapon_type must be 1 to
		// 5; any other value makes the indexer throw KeyNotFoundException.
		for (int i = 1; i <= 5; i++) {
			typeList.Add (i, new List<MemberInfo> ());
		}
		memberList = new List<MemberInfo> ();
		race1List = new List<RaceInfo> ();
		race2List = new List<RaceInfo> ();
		race3List = new List<RaceInfo> ();
		race4List = new List<RaceInfo> ();
		race5List = new List<RaceInfo> ();
		for (int i=0; i < list.Length; i++) {
			MemberInfo info = json2info<MemberInfo> (list [i]);
			memberList.Add (info);
			typeList [info.weapon_type].Add (info);
		}
		// race1 to race5 must all be non-null arrays here; each becomes its own RaceInfo list in
		// the same order.
		for (int i=0; i < race1.Length; i++) {
			race1List.Add (json2info<RaceInfo> (race1 [i]));
		}
		for (int i=0; i < race2.Length; i++) {
			race2List.Add (json2info<RaceInfo> (race2 [i]));
		}
		for (int i=0; i < race3.Length; i++) {
			race3List.Add (json2info<RaceInfo> (race3 [i]));
		}
		for (int i=0; i < race4.Length; i++) {
			race4List.Add (json2info<RaceInfo> (race4 [i]));
		}
		for (int i=0; i < race5.Length; i++) {
			race5List.Add (json2info<RaceInfo> (race5 [i]));
		}
	}

	public void initAwardList (LitJson.JsonData msg)
	{
		awardList = new List<AwardInfo> ();
		for (int i = 0; i < msg.Count; i++) {
			KnightDuelData.AwardInfo info = json2info<KnightDuelData.AwardInfo> (msg [i]);
			awardList.Add (info);
		}
	}

	public void initRaceList (LitJson.JsonData msg)
	{
		racerList = new List<RacerInfo> ();
		// This local list holds msg["list"] and hides the list property inside the method.
		LitJson.JsonData list = msg ["list"];
		for (int i = 0; i < list.Count; i++) {
			KnightDuelData.RacerInfo info = json2info<KnightDuelData.RacerInfo> (list [i]);
			racerList.Add (info);
		}
	}

	public void removeList (int type, string name)
	{
		List<MemberInfo> cacheList = typeList [type];
		for (int i=0; i<cacheList.Count; i++) {
			// Matches by name, not uid, and removes only the first match; the break stops the loop
			// right after the list changes.
			if (cacheList [i].name == name) {
				cacheList.Remove (cacheList [i]);
				break;
			}
		}
	}

	public void addList (int type, MemberInfo value)
	{
		// No duplicate check, so adding the same member twice counts it twice.
		typeList [type].Add (value);
	}

	/// <summary>
	/// 获取总报名数
	/// </summary>
	/// <returns>The total count.</returns>
	public int getTotalCount ()
	{
		int count = 0;
		Dictionary<int, List<MemberInfo>>.Enumerator it = typeList.GetEnumerator ();
		while (it.MoveNext()) {
			count += it.Current.Value.Count;
		}
		it.Dispose ();
		return count;
	}

	/// <summary>
	/// 获取报名表
	/// </summary>
	/// <returns>The total name.</returns>
	public string getTotalName ()
	{
		string name = string.Empty;
		Dictionary<int, List<MemberInfo>>.Enumerator it = typeList.GetEnumerator ();
		while (it.MoveNext()) {
			for (int i=0; i<it.Current.Value.Count; i++) {
				// Each uid is followed by a comma, so the string ends with one: uids "7" and "9"
				// give "7,9,", and no sign-ups give an empty string.
				name += it.Current.Value [i].uid + ",";
			}
		}
		it.Dispose ();
		return name;
	}

	/// <summary>
	/// 获取某类报名人数
	/// </summary>
	public int getTypeCount (int type)
	{
		// Throws KeyNotFoundException for a type outside 1 to 5.
		return typeList [type].Count;
	}

	public bool getIsCheck (int type, string name)
	{
		List<MemberInfo> info = typeList [type];
		for (int i=0; i<info.Count; i++) {
			// Like removeList, this matches by name.
			if (info [i].name == name) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 获取报名列表人数
	/// </summary>
	/// <returns>The select member.</returns>
	public List<MemberInfo> getSelectMember ()
	{
		List<MemberInfo> list = new List<MemberInfo> ();
		// Buckets are joined in the order 4, 1, 2, 3, 5.
		list.AddRange (typeList [4]);
		list.AddRange (typeList [1]);
		list.AddRange (typeList [2]);
		list.AddRange (typeList [3]);
		list.AddRange (typeList [5]);
		// pos is written 1-based onto the same MemberInfo objects held in typeList, so the buckets
		// see it too; e.g. two type-4 members and one type-1 member get pos 1, 2 and 3.
		for (int i=1; i<=list.Count; i++) {
			list [i - 1].pos = i;
		}
		return list;
	}

	/// <summary>
	/// 军团成员
	/// </summary>
	public class MemberInfo
	{
		public string uid{ get; set; }

		public string name{ get; set; }

		public int quality{ get; set; }

		public int pos{ get; set; }

		public int weapon_type{ get; set; }
	}
	
	/// <summary>
	/// 军团报名战斗数据
	/// </summary>
	public class RaceInfo
	{
		public int group{ get; set; }//战斗分组 根据轮数决定

		public string left{ get; set; }

		public string right{ get; set; } //左右玩家

		public int done{ get; set; } //0战斗未开始 1 战无结束 2战斗结束

		public int win{ get; set; } //0 平 1左 2右

		public int self{ get; set; } //0.战斗前 1.战斗后 2.不在本场战斗范围内

		public string combatid{ get; set; }
	}

	/// <summary>
	/// 奖励数据
	/// </summary>
	public class AwardInfo
	{
		/// <summary>
		/// 领奖类型
		/// </summary>
		public int id{ get; set; }

		/// <summary>
		/// 0.未满足领奖条件. 1.可领取 2.已领取
		/// </summary>
		public int state{ get; set; }

		/// <summary>
		/// 英文获奖军团
		/// </summary>
		public string ename{ get; set; }

		/// <summary>
		/// 简写英文名
		/// </summary>
		public string eshort{ get; set; }
	}

	/// <summary>
	/// 对战军团信息
	/// </summary>
	public class RacerInfo
	{
//		"uid":"1", //角色ID
//		"name":"game1", //角色名
//		"mod":"ssr1001",//角色标识
//		"quality":1,//紫光数
//		"level":1,//等级
//		"job":1,//职业
//		"cpi":33,//战力
//		"pos":2,//站位
//		"weapon_type":1,//兵装类型
//		count:3 //前锋军数
		
		public string uid{ get; set; }
		
		public string name{ get; set; }
		
		public string mod{ get; set; }
		
		public int quality{ get; set; }
		
		public int level{ get; set; }
		
		public int job{ get; set; }
		
		public int cpi{ get; set; }
		
		public int pos{ get; set; }
		
		public int weapon_type{ get; set; }
		
		public int typeMax{ get; set; }
	}
}
