/*
 * Keeps the player's heroes parsed from the server. init turns the raw list object into HeroInfo
 * entries held three ways: heroList sorted by pos, heroHash keyed by pid, and fightList keyed by
 * lineup position for heroes with pos above 0. heroUpdate and heroDelete patch the raw list and
 * then rebuild those views, so list is what every rebuild starts from. Separate init methods fill
 * the story, new-hero, stone and major-skill tables from their own messages.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 英雄数据
/// </summary>
public class HeroData : BaseData
{
	public ArrayList heroList;
	public Hashtable heroHash;
	/// <summary>
	/// Starts as an empty HeroInfo so reads before init do not get null; replaced by the hero whose
	/// master equals 1.
	/// </summary>
	public HeroInfo master = new HeroInfo ();
	/// <summary>
	/// init and heroUpdate set this to true; neither sets it back to false.
	/// </summary>
	public bool heroChange;
	public Hashtable storyList;
	public ArrayList newList;
	public Hashtable stoneList;
	public Hashtable majorOpenList;
	public ArrayList stoneTipHero = new ArrayList ();
	public ArrayList gemTipHero = new ArrayList ();

	public HeroData ()
	{
	}

	/// <summary>
	/// 所有英雄
	/// </summary>
	public LitJson.JsonData list{ get; set; }

	/// <summary>
	/// 上阵列表
	/// </summary>
	public Hashtable fightList{ get; set; }

	/// <summary>
	/// 天赋提示
	/// </summary>
	public int stoneTip{ get; set; }

	/// <summary>
	/// 进化提示
	/// </summary>
	public int evolutionTip{ get; set; }

	/// <summary>
	/// 故事提示
	/// </summary>
	public int storyTip{ get; set; }

	/// <summary>
	/// 布阵提示
	/// </summary>
	public int formationTip{ get; set; }

	/// <summary>
	/// 宝石提示
	/// </summary>
	public int gemTip{ get; set; }

	/// <summary>
	/// 缩放显示 1.开启 0.关闭
	/// </summary>
	public int showList{ get; set; }

	/// <summary>
	/// 数据初始化
	/// </summary>
	public void init ()
	{
		// With no list nothing is rebuilt, and earlier heroList, heroHash and fightList stay as
		// they were.
		if (list != null) {
			heroChange = true;
			heroList = new ArrayList ();
			fightList = new Hashtable ();
			heroHash = new Hashtable ();

			IDictionary heroDictionary = list;
			foreach (DictionaryEntry de in heroDictionary) {
				if (de.Value != null) {
					HeroInfo info = json2info <HeroInfo> ((LitJson.JsonData)de.Value);
					heroList.Add (info);
					// Hashtable.Add throws on a duplicate pid, so two entries with one pid make
					// init fail.
					heroHash.Add (info.pid, info);
					info.expLast = info.exp;
					if (info.master == 1) {
						master = info;
					} else {
						// Only non-master heroes take their model from baseInfo; the master keeps
						// the mod from its JSON, and any hero still without one gets the fixed
						// default below, so mod is never null afterwards.
						info.mod = info.baseInfo.model;
					}
					if (info.mod == null) {
						info.mod = "999999";
					}
				}
			}

			// Sorting by pos first means that if two heroes share a pos, the one later in the
			// sorted list ends up in fightList.
			heroList.Sort (new OrderCompare ());
			foreach (HeroInfo info in heroList) {
				if (info.pos > 0) {
					fightList [info.pos] = info;
				}
			}
		}
	}

	/// <summary>
	/// 找到传入的职业兵种个数
	/// </summary>
	public double getTypePercent (int type)
	{
		float fightTypeNum = 0;
		foreach (DictionaryEntry de in fightList) {
			HeroInfo info = (HeroInfo)de.Value;
			if (info.baseInfo.weapon_type == type) {
				fightTypeNum++;
			}
		}
		// Share of the lineup with this weapon_type as a rounded percentage: 2 of 5 gives 40; 1 of
		// 8 gives 12.5, which Math.Round's default round-to-even makes 12.
		return Math.Round (fightTypeNum / fightList.Count * 100);
	}

	/// <summary>
	/// Gets the hero info.
	/// </summary>
	public HeroInfo getHeroInfo (int pid)
	{
		// Hashtable returns null for a missing key, so an unknown pid gives null rather than
		// throwing.
		return (HeroInfo)heroHash [pid];
	}

	/// <summary>
	/// 是否上阵
	/// </summary>
	public bool isOnline (int pos)
	{
		// The key here is a lineup position, not a uid.
		if (fightList [pos] != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否已上阵
	/// </summary>
	public bool checkOnline (int uid)
	{

		foreach (DictionaryEntry de in fightList) {
			HeroInfo hero = (HeroInfo)de.Value;
			if (hero.baseInfo.uid == uid)
				return true;
		}
		return false;
	}

	/// <summary>
	/// 传入英雄是否上阵
	/// </summary>
	public bool isOnline (HeroInfo info)
	{
		return info.pos > 0;
	}

	/// <summary>
	/// 更新英雄
	/// </summary>
	public ArrayList heroUpdate (LitJson.JsonData jsonData)
	{
		if (list == null) {
			return null;
		}
		heroChange = true;
		ArrayList upLevelList = new ArrayList ();
		IDictionary heroDictionary = jsonData;
		foreach (DictionaryEntry de in heroDictionary) {
			// Writing into the raw list keeps it current, so a later heroDelete, which rebuilds
			// through init, still includes this update.
			list [(string)de.Key] = (LitJson.JsonData)de.Value;
			HeroInfo info = json2info <HeroInfo> ((LitJson.JsonData)de.Value);
			//是否有升级
			for (int i=0; i< heroList.Count; i++) {
				HeroInfo hero = (HeroInfo)heroList [i];
				if (hero.pid == info.pid) {
					// Only a hero that already existed with a lower level counts; e.g. level 10
					// becoming 12 is returned, while a hero new to heroList is added but not
					// returned.
					if (hero.level < info.level) {
						upLevelList.Add (info);
					}
					// The old object is removed and the new one appended, so a reference held
					// elsewhere to the old HeroInfo is no longer in heroList or heroHash.
					heroList.RemoveAt (i);
					break;
				}
			}
			heroList.Add (info);
			heroHash [info.pid] = info;
			info.expLast = info.exp;
			if (info.master == 1) {
				master = info;
			} else {
				info.mod = info.baseInfo.model;
			}
			if (info.mod == null) {
				info.mod = "999999";
			}
		}
		heroList.Sort (new OrderCompare ());
		// fightList is cleared and rebuilt because an update can change or clear a hero's pos.
		fightList.Clear ();
		foreach (HeroInfo info in heroList) {
			if (info.pos > 0) {
				fightList [info.pos] = info;
			}
		}
		return upLevelList;
	}

	/// <summary>
	/// 删除英雄
	/// </summary>
	public void heroDelete (LitJson.JsonData jsonData)
	{
		if (list == null) {
			return;
		}
		for (int i=0; i< jsonData.Count; i++) {
			LitJson.JsonData pid = jsonData [i];
			// Keys are pid strings; nulling the value makes init skip the entry through its
			// de.Value null check while rebuilding all three views.
			list [pid.ToString ()] = null;
		}
		init ();
	}

	/// <summary>
	/// 初始化故事
	/// </summary>
	public void initStory (LitJson.JsonData msg)
	{
		storyList = new Hashtable ();
		LitJson.JsonData map = msg ["list"];
		for (int i=0; i<map.Count; i++) {
			LitJson.JsonData pid = map [i];
			int pidInt = Convert.ToInt32 (pid.ToString ());
			// Each pid in msg["list"] is looked up in CacheData.Instance.HeroList and stored under
			// the same int key; a repeated pid overwrites.
			hero_info info = (hero_info)CacheData.Instance.HeroList [pidInt];
			storyList [pidInt] = info;
		}
	}

	/// <summary>
	/// 初始化最新获取英雄
	/// </summary>
	public void initNewGet (LitJson.JsonData msg)
	{
		newList = new ArrayList ();
		for (int i=0; i<msg.Count; i++) {
			newList.Add ((int)msg [i]);
		}
	}

	/// <summary>
	/// 初始化寄魂
	/// </summary>
	public void initStone (LitJson.JsonData msg)
	{
		stoneList = new Hashtable ();
		IDictionary info = msg;
		foreach (DictionaryEntry de in info) {
			HeroStones heroStones = json2info <HeroStones> ((LitJson.JsonData)de.Value);
			// pid comes from the object key, overriding any pid inside the value.
			heroStones.pid = Convert.ToInt32 (de.Key.ToString ());
			stoneList.Add (heroStones.pid, heroStones);
		}
	}

	/// <summary>
	/// 更新天赋信息
	/// </summary>
	public HeroStones updateStone (LitJson.JsonData msg)
	{
		HeroStones newStone = json2info <HeroStones> (msg);
		// Unlike initStone, the pid must be inside msg itself, and stoneList must already exist
		// from initStone.
		stoneList [newStone.pid] = newStone;
		return newStone;
	}

	/// <summary>
	/// 查找天赋
	/// </summary>
	public HeroStones getHeroStone (int pid)
	{
		HeroStones heroStones = null;
		if (stoneList != null) {
			heroStones = (HeroStones)stoneList [pid];
		}
		// Never returns null: a hero with no record gets an empty HeroStones whose stones and
		// skill_slot objects exist but have s1 to s5 unset.
		if (heroStones == null) {
			heroStones = new HeroStones ();
			heroStones.stones = new Stones ();
			heroStones.skill_slot = new Stones ();
		}
		return heroStones;
	}

	/// <summary>
	/// 初始化主公技能系统
	/// </summary>
	public void initMajor (LitJson.JsonData msg)
	{
		majorOpenList = new Hashtable ();
		for (int i = 0; i < msg.Count; i++) {
			int pos = (int)msg [i];
			// Key and value are both the position, so the table works as a set; a repeated
			// position makes Add throw.
			majorOpenList.Add (pos, pos);
		}
	}

	public class HeroStones
	{
		//"pid", "level": 1,	等级
		//"stones": map,	各位置的天赋(数据格式参照下表)
		//"skill_level": 1	天赋技能等级
		
		public int pid{ get; set; }

		public int level{ get; set; }

		public Stones stones{ get; set; }

		public int skill_level{ get; set; }

		public Stones skill_slot{ get; set; }
	}

	public class Stones
	{
		//"s1":511,天赋ID
		//"s2":0,
		//"s3":233,
		//"s4":0,
		//"s5":0
		public string s1{ get; set; }

		public string s2{ get; set; }

		public string s3{ get; set; }

		public string s4{ get; set; }

		public string s5{ get; set; }
	}

	internal class OrderCompare : IComparer
	{
		#region IComparer implementation
		
		public int Compare (object x, object y)
		{
			HeroInfo a = (HeroInfo)x;
			HeroInfo b = (HeroInfo)y;
			
			return a.pos - b.pos;
		}
		
		#endregion
	}

	internal class QualityUpCompare : IComparer
	{
		#region IComparer implementation
		
		public int Compare (object x, object y)
		{
			HeroInfo a = (HeroInfo)x;
			HeroInfo b = (HeroInfo)y;
			
			// Higher quality first: qualities 3 and 5 give 5 - 3 = 2, placing the 5 ahead.
			return b.quality - a.quality;
		}
		
		#endregion
	}

	internal class QualityDownCompare : IComparer
	{
		#region IComparer implementation

		public int Compare (object x, object y)
		{
			HeroInfo a = (HeroInfo)x;
			HeroInfo b = (HeroInfo)y;

			return a.quality - b.quality;
		}

		#endregion
	}
}
