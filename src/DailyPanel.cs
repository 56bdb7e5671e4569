/*
 * Runs the daily activity screen: six fixed activity entries with their counts, a scrolling list
 * of active tasks, and five chests that open at point thresholds beside a progress bar. OnEnable
 * registers the socket callbacks and sends Role_quick and ActActive_getinfo. onQuick fills the six
 * entries from the first reply. onInfo loads Data.activity, marks the opened chests and builds the
 * task list, and onReward and onBox later update points and chests. Awake has to run first,
 * because it builds the lists that every handler indexes into, with chest position i in boxList
 * paired with triangle tList[i] and with cache entry i+1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class DailyPanel : BaseMonoBehaviour
{

	/// <summary>
	/// Holds the Role_quick reply as filled by Data.activity.json2info; onQuick passes true for the
	/// locked flag when an *_open value is 0, and passes leaguewar_step only to entry 4.
	/// </summary>
	public class OpenInfo
	{
		public int friendwar { get; set; }

		public int friendwar_max { get; set; }

		public int maze { get; set; }

		public int rich { get; set; }

		public int leaguewar { get; set; }

		public int leaguewar_step { get; set; }

		public int leaguewar_open { get; set; }

		public int arena { get; set; }

		public int arena_open { get; set; }

		public int ladder_card { get; set; }

		public int ladder_open { get; set; }
	}

	public GameObject closeBtn;

	public GameObject btn1;

	public GameObject btn2;

	public UILabel descTxt;

	public ItemBox itemBox1;

	public ItemBox itemBox2;

	public ItemBox itemBox3;

	public ItemBox itemBox4;

	public ItemBox itemBox5;

	public ItemBox itemBox6;

	public DailyActiveItem activeItem1;

	public DailyActiveItem activeItem2;

	public DailyActiveItem activeItem3;

	public DailyActiveItem activeItem4;

	public DailyActiveItem activeItem5;

	public DailyActiveItem activeItem6;

	/// <summary>
	/// The six activity entries in panel order; onQuick fills them from ActActiveDayList ids 1 to
	/// 6.
	/// </summary>
	private List<DailyActiveItem> list;

	/// <summary>
	/// Reward icon slots for the selected entry; showDesc hides them all and then fills them from
	/// the front.
	/// </summary>
	private List<ItemBox> itemList;

	/// <summary>
	/// Loaded on the first enable only; its text stays in descTxt until an entry's description
	/// replaces it.
	/// </summary>
	private setting_info act_active_desc;

	public DailyActiveScrollView activeList;

	public DailyActiveBox box1;

	public DailyActiveBox box2;

	public DailyActiveBox box3;

	public DailyActiveBox box4;

	public DailyActiveBox box5;
	
	public GameObject resTip;
	
	public ItemBox aBox1;
	
	public ItemBox aBox2;
	
	public ItemBox aBox3;
	
	public UILabel aTxt1;
	
	public UILabel aTxt2;
	
	public UILabel aTxt3;

	public TipSign tipActive;

	public UILabel pointTxt;

	public UISprite lineSp;

	public GameObject girl;

	/// <summary>
	/// Three chest reward icons paired by index with the count labels in atList.
	/// </summary>
	private List<ItemBox> aList;

	private List<UILabel> atList;

	/// <summary>
	/// One pointer triangle per chest, looked up by child path in Awake.
	/// </summary>
	private List<GameObject> tList;
	
	private List<DailyActiveBox> boxList;
	
	public UILabel needTxt;

	/// <summary>
	/// When set, showActive turns the btn2 toggle on, so tipActive.show gets false as its second
	/// argument.
	/// </summary>
	public bool isShowActive;

	private void Awake()
	{
		UIEventListener.Get(this.closeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(this.btn2).onClick = onClick;
		this.list = new List<DailyActiveItem>();
		this.list.Add(this.activeItem1);
		this.list.Add(this.activeItem2);
		this.list.Add(this.activeItem3);
		this.list.Add(this.activeItem4);
		this.list.Add(this.activeItem5);
		this.list.Add(this.activeItem6);
		this.itemList = new List<ItemBox>();
		this.itemList.Add(this.itemBox1);
		this.itemList.Add(this.itemBox2);
		this.itemList.Add(this.itemBox3);
		this.itemList.Add(this.itemBox4);
		this.itemList.Add(this.itemBox5);
		this.itemList.Add(this.itemBox6);
		this.aList = new List<ItemBox>();
		this.aList.Add(this.aBox1);
		this.aList.Add(this.aBox2);
		this.aList.Add(this.aBox3);
		this.atList = new List<UILabel>();
		this.atList.Add(this.aTxt1);
		this.atList.Add(this.aTxt2);
		this.atList.Add(this.aTxt3);
		
		this.boxList = new List<DailyActiveBox>();
		this.boxList.Add(this.box1);
		this.boxList.Add(this.box2);
		this.boxList.Add(this.box3);
		this.boxList.Add(this.box4);
		this.boxList.Add(this.box5);

		this.tList = new List<GameObject>();
		// Children are named triangleSp1 to triangleSp5, so tList[0] lines up with box1.
		for (int i = 1; i <= 5; i++) {
			tList.Add (transform.FindChild ("welfareformation/triangleSp" + i).gameObject);
		}

		for (int i = 0; i < this.list.Count; i++) {
			UIEventListener.Get (this.list [i].gameObject).onClick = onItemClick;
		}
		for (int i = 0; i < this.boxList.Count; i++) {
			// Chest ids are 1-based in the cache, so box1 takes entry 1 and box5 takes entry 5.
			this.boxList [i].info = (act_active_box)Cache.ActActiveBoxList [i + 1];
			UIEventListener.Get (this.boxList[i].gameObject).onClick = onBoxClick;
		}
	}

	private void onBoxClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		DailyActiveBox item = go.GetComponent<DailyActiveBox> ();
		// Sends the open request only for an unopened chest whose threshold is reached; for
		// example, a threshold of 40 with 35 points only shows the tip.
		if (!item.isOpen && item.info.active_point <= Data.activity.activeInfo.point) {
			JsonData act = new JsonData ();
			act ["id"] = item.info.id;
			Socket.Send (CMD.ActActive_box, act);
		}
		// Chest ids start at 1, and showBoxTip takes the 0-based list index.
		showBoxTip (item.info.id -1);
	}

	private void onItemClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		showDesc (go.GetComponent<DailyActiveItem> ().nowInfo);
	}

	private void showDesc(act_active_day info) {
		descTxt.text = "活动描述：" + info.desc;
		// Hiding every slot first keeps icons from a longer earlier reward list off screen.
		for (int i = 0; i < this.itemList.Count; i++) {
			this.itemList [i].gameObject.SetActive (false);
		}
		List<ItemInfo> list = ResInfo.str2itemList (info.reward_icon);
		for (int i = 0; i < list.Count; i++) {
			this.itemList [i].gameObject.SetActive (true);
			this.itemList [i].show (list [i], false);
		}
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (closeBtn == go) {
			main.hideDailyPanel ();
			main.showIndexPanel ();
		}else if (btn2 == go){
			tipActive.hide ();
			// Clearing act_active here matches what OnDisable does when the panel closes.
			Data.role.act_active = 0;
		}
	}

	public void OnEnable() {
		if (Socket) {
			// Each callback is added before its request is sent, so the reply has a handler when
			// it arrives.
			Socket.addCallBack (CMD.Role_quick, new GameSocket.SocketCallback (onQuick));
			Socket.Send (CMD.Role_quick);
			Socket.addCallBack (CMD.ActActive_reward, new GameSocket.SocketCallback (onReward));
			Socket.addCallBack (CMD.ActActive_getinfo, new GameSocket.SocketCallback (onInfo));
			Socket.addCallBack (CMD.ActActive_box, new GameSocket.SocketCallback (onBox));
			
			if (this.act_active_desc == null) {
				this.act_active_desc = (setting_info)Cache.SettingInfo ["act_active_desc"];
				this.descTxt.text = this.act_active_desc.value;
			}
			Socket.Send (CMD.ActActive_getinfo);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack (CMD.Role_quick, new GameSocket.SocketCallback (onQuick));
			Socket.removeCallBack (CMD.ActActive_reward, new GameSocket.SocketCallback (onReward));
			Socket.removeCallBack (CMD.ActActive_getinfo, new GameSocket.SocketCallback (onInfo));
			Socket.removeCallBack (CMD.ActActive_box, new GameSocket.SocketCallback (onBox));

			// Leaving the panel resets the role's act_active count to 0.
			Data.role.act_active = 0;
		}
	}

	private void onBox(JsonData msg) {
		int id = (int)msg ["data"] ["id"];
		// The reply's chest id is 1-based; after the chest is marked open, the tip pointer moves
		// on to the next chest.
		boxList [id - 1].showOpen ();

		checkBoxTip ();
	}

	private void onInfo(JsonData msg) {
		Data.activity.initActive (msg ["data"]);
		// activeInfo.box holds the 1-based ids of chests that are already opened.
		for (int i = 0; i < Data.activity.activeInfo.box.Length; i++) {
			boxList [Data.activity.activeInfo.box[i]-1].showOpen();
		}
		checkBoxTip ();
		showActive ();
	}

	private void onReward(JsonData msg) {
		// The value is read through ToString and Convert.ToInt32, so it parses whether the JSON
		// holds it as text or as a number.
		int id = System.Convert.ToInt32(msg ["data"] ["oldid"].ToString());
		Data.activity.activeInfo.point = (int)msg ["data"] ["point"];
		// The list row is updated with this id before Data.activity.updateActive sees it.
		activeList.showUpdate (id);
		showPoint ();

		Data.activity.updateActive (id);
	}	

	public void showActive() {
		UIToggle toggle = this.btn1.GetComponent<UIToggle> ();
		// Selecting btn1 switches the panel to the active-task tab each time the list is rebuilt.
		toggle.value = true;
		UIToggle checkToggle = this.btn2.GetComponent<UIToggle> ();

		if (isShowActive) {
			checkToggle.value = true;
		}
		tipActive.show(Data.role.act_active,!checkToggle.value);

		ArrayList actlist = Data.activity.activeInfo.getList;
		actlist.Sort (new OrderCompare());
		activeList.removeItems ();
		for (int i = 0; i < actlist.Count; i++) {
			ActivityData.ActiveList info = (ActivityData.ActiveList)actlist[i];
			GameObject obj = activeList.addItem (info);
			// Rows that have reached their maximum are named item1 and the rest item2.
			if(info.num >= info.max) {
				obj.name = "item1";
			} else {
				obj.name = "item2";
			}
		}
		activeList.Reposition ();

		// The girl image appears only when there are no tasks to list.
		if (actlist.Count == 0) {
			girl.SetActive(true);
		} else {
			girl.SetActive(false);
		}
	}

	/// <summary>
	/// Orders by descending flag: a finished entry (num &gt;= max) scores 100000 minus show_id and
	/// an unfinished one scores minus show_id. For example, finished show_id 1 gives 99999 and
	/// unfinished show_id 3 gives -3, so the finished entry sorts first. Within each group a lower
	/// show_id comes first, as long as show_id stays below 100000.
	/// </summary>
	class OrderCompare : IComparer
	{
		public int Compare(System.Object x,System.Object y)
		{
			ActivityData.ActiveList xdata= (ActivityData.ActiveList)x;
			ActivityData.ActiveList ydata = (ActivityData.ActiveList)y;
			int xflag = 0;
			int yflag = 0;
			if(xdata.num >= xdata.max) {
				xflag = 100000;
			}
			if(ydata.num >= ydata.max) {
				yflag  = 100000;
			}
			xflag -= xdata.actInfo.show_id;
			yflag -= ydata.actInfo.show_id;
			return yflag - xflag;
		}
	}

	private void showPoint() {
		for (int i = 0; i < boxList.Count; i++) {
			boxList[i].showPoint();
		}
		// Points are shown out of 100 and the bar fills in proportion; for example, 45 points
		// gives a fillAmount of 0.45.
		pointTxt.text = "[00ff00]" + Data.activity.activeInfo.point + "/100[-]";
		lineSp.fillAmount = Data.activity.activeInfo.point / 100.0f;
	}

	private void checkBoxTip() {
		for(int j = 0; j < tList.Count; j++) {
			tList[j].SetActive(false);
		}
		int openCount = 0;
		for (int i = 0; i < boxList.Count; i++) {
			// Points the tip at the first unopened chest, falling back to the last chest when all
			// before it are open; openCount counts the opened chests passed on the way.
			if (!boxList [i].isOpen || i == boxList.Count - 1) {
				tList [i].SetActive (true);
				for (int j = 0; j < aList.Count; j++) {
					aList [j].gameObject.SetActive (false);
				}
				List<ItemInfo> list = ResInfo.str2itemList (boxList [i].info.reward);
				for (int j = 0; j < list.Count; j++) {
					aList [j].gameObject.SetActive (true);
					aList [j].show (list [j], false);
					atList[j].text = "[ffff00]x " + list[j].num + "[-]";
				}
				needTxt.text = boxList [i].info.active_point + "活跃奖励:";

				break;
			}
			openCount += 1;
		}
		// Calling showPoint here means onBox and onInfo both refresh the chests and the bar.
		showPoint ();
		// The loop stops at the last chest before counting it, so all are open when it is too.
		if (openCount == boxList.Count - 1 && boxList [openCount].isOpen) {
			// The tip is hidden only when all five chests are open; otherwise it keeps its current
			// state.
			resTip.SetActive (false);
		}
	}
	
	/// <summary>
	/// index is a 0-based chest index.
	/// </summary>
	private void showBoxTip(int index) {
		for(int j = 0; j < tList.Count; j++) {
			tList[j].SetActive(false);
		}
		tList [index].SetActive (true);
		for (int j = 0; j < aList.Count; j++) {
			aList [j].gameObject.SetActive (false);
		}
		List<ItemInfo> list = ResInfo.str2itemList (boxList [index].info.reward);
		for (int j = 0; j < list.Count; j++) {
			aList [j].gameObject.SetActive (true);
			aList [j].show (list [j], false);
			atList[j].text = "[ffff00]x" + list[j].num + "[-]";
		}
		needTxt.text = boxList [index].info.active_point + "活跃奖励:";
		// Unlike checkBoxTip, this always shows the tip, so a clicked chest's rewards appear even
		// after every chest is open.
		resTip.SetActive (true);
	}

	private void onQuick(JsonData msg) {
		OpenInfo info = Data.activity.json2info<OpenInfo> (msg ["data"]);

		setting_info open1 = (setting_info)Cache.SettingInfo ["rich_default_num"];
		// Entry 1's limit comes from settings, and entry 3's maximum comes from the server reply.
		this.activeItem1.show ((act_active_day)Cache.ActActiveDayList [1], info.rich + "/" + open1.value, false,0);
		
		setting_info open4 = (setting_info)Cache.SettingInfo ["league_war_life_limit"];
		setting_info open6 = (setting_info)Cache.SettingInfo ["ladder_card_num"];
		setting_info open5 = (setting_info)Cache.SettingInfo ["arena_free_num"];

		this.activeItem2.show ((act_active_day)Cache.ActActiveDayList [2], "[00ff00]可以走" + info.maze + "步[-]", false,0);
		this.activeItem3.show ((act_active_day)Cache.ActActiveDayList [3], "次数：" + info.friendwar + "/" + info.friendwar_max, false,0);
		this.activeItem4.show ((act_active_day)Cache.ActActiveDayList [4], "次数：" + info.leaguewar + "/" + open4.value, info.leaguewar_open == 0,info.leaguewar_step);
		this.activeItem5.show ((act_active_day)Cache.ActActiveDayList [5], "次数：" + info.arena + "/" + open5.value, info.arena_open == 0,0);
		this.activeItem6.show ((act_active_day)Cache.ActActiveDayList [6], "卡片：" + info.ladder_card + "/" + open6.value, info.ladder_open == 0,0);

		// Showing entry 1's description keeps the description area in step with the refreshed
		// entries.
		showDesc (this.activeItem1.nowInfo);
	}
}
