/*
 * Runs the mystery-dungeon board screen. While enabled, it registers socket handlers and
 * role-currency bindings, turns button clicks into Rich_* requests and redraws from Data.mystery
 * whenever a reply arrives. enter() sends Rich_getinfo or Rich_enter; the reply reaches
 * onInfoCallBack, which calls show() to cache settings, fill labels, avatars and rewards, start
 * the one-second checkRecover timer and dispatch the current tile's event through checkDone. A
 * roll goes from the dice button through Rich_play, onPlayCallBack, the dice animation, hideDice
 * and showMoveEvent's walk to showEventPanel, which re-enables the controls and dispatches the
 * landed tile's event. map.move marks a walk in progress, and testCount links the one-click loop
 * to show()'s choice of floor.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class MysteryPanel : BaseMonoBehaviour {
	public UIButton returnBtn; //返回按钮
	public UIButton onceBtn;   //一键游戏
	public GameObject freshBtn;//刷新层数按钮
	public GameObject autoBtn; //自动游戏
	public GameObject leftBtn; //收缩按钮
	public GameObject RightBtn;//收缩按钮
	public GameObject black;   //骰子文本背景
	public GameObject ruleCloseBtn; //自动协助规则界面 -> 关闭按钮
	public GameObject ruleOkBtn;    //自动协助规则界面 -> 确认按钮
	public UIButton diceBtn;   //投骰子按钮
	public UIButton goldBtn;   //用元宝买步数按钮
	public UILabel nameTxt;    //当前层的名称文本
	public UILabel percentTxt; //当前层的进度文本
	public UILabel coinTxt;    //铜钱文本
	public UILabel moneyTxt1;  //元宝文本
	public UILabel moneyTxt2;  //礼券文本
	public UILabel diceNum;    //步数文本
	public UILabel CDTxt;      //步数刷新CD文本
	public UILabel goldTxt;    //购买步数文本
	public UILabel diceTxt;    //骰子文本
	public UILabel descTxt1;   //秘境奖励1
	public UILabel descTxt2;   //秘境奖励2
	public UILabel descTxt3;   //秘境奖励3
	public LoopMap map;        //地图
	public MiniMap events;     //缩略地图
	public DicePanel dicePanel;//购买提示面板
	public UISpriteAnimation diceMovie;//投骰子动画
	public UISprite diceImage1;//1级投骰子动画
	public UISprite diceImage2;//2级投骰子动画
	public UISprite state;     //状态图标
	public UISprite per;       //进度图标
	public UIGrid avatarGrid;  //队伍grid
	public NpcGivePanel givePanel;//施赐POP面板
	public MonsterPanel monsterPanel;//战斗POP面板
	public BuffPanel buffPanel;//BUFF面板
	public ClickGamePanel clickGamePanel;//点击游戏面板
	public DigPanel digPanel;//挖宝POP面板
    public FloorSelectPanel selectPanel;//七色巫女层数选择面板
    public CaravanPanel caravanPanel;//0.6神秘商队面板
    public AutoPanel autoPanel;      //0.6自动面板
    public AutoReportPanel autoReportPanel;//0.6自动协助报告面板
    public GameObject autoRulePanel; //自动协助规则面板

	//开场动画
	public GameObject shading; //暗屏
	public GameObject leftImage; //开场图片
	public UILabel floorTxt; //层数文本

	/// <summary>
	/// Counts showStartMovie calls; the first call is skipped, so the floor intro plays only from
	/// the second entry onward.
	/// </summary>
	private int startCount = 0;
	/// <summary>
	/// Holds the five BaseAvatar children Avatar0 to Avatar4, filled once in Awake; show() indexes
	/// slots 0 to 4 directly, so all five must exist.
	/// </summary>
	private ArrayList avatarList;

	/// <summary>
	/// These settings stay null until the first show() loads them; checkRecover and the dice label
	/// read them.
	/// </summary>
	private setting_info recover_time;
	private setting_info default_num;
	private setting_info dungeon_dice_item;
    private setting_info dungeon_auto_level;   //秘境自动协助开启等级

    /// <summary>
    /// Public flag consumed by the next onInfoCallBack, which starts an auto run if dice remain and
    /// then clears it, so it acts once.
    /// </summary>
    public bool needAutoPlay = false;

	public void Awake()
	{
        // Every control shares onClick, which tells them apart by comparing the sender against the
        // stored objects.
        UIEventListener.Get(returnBtn.gameObject).onClick = onClick;
        UIEventListener.Get(freshBtn).onClick = onClick;
        UIEventListener.Get(autoBtn).onClick = onClick;
        UIEventListener.Get(leftBtn).onClick = onClick;
        UIEventListener.Get(RightBtn).onClick = onClick;
        UIEventListener.Get(goldBtn.gameObject).onClick = onClick;
        UIEventListener.Get(diceBtn.gameObject).onClick = onClick;
        UIEventListener.Get(onceBtn.gameObject).onClick = onClick;
        UIEventListener.Get(ruleCloseBtn).onClick = onClick;
        UIEventListener.Get(ruleOkBtn).onClick = onClick;
        // The one-click button is only visible to GM roles.
        this.onceBtn.gameObject.SetActive(Data.role.isGm);
        this.state.gameObject.SetActive(false);
        this.dicePanel.gameObject.SetActive(false);
        this.diceMovie.gameObject.SetActive(false);
        this.map.move = false;
        this.map.speed = 8;

        avatarList = new ArrayList();
        for (int i = 0; i < 5; i++)
        {
            // Looks up children by the names "Avatar0" to "Avatar4"; if one is missing, FindChild
            // returns null and the chained call throws.
            BaseAvatar avatar = avatarGrid.transform.FindChild("Avatar" + i).gameObject.GetComponent<BaseAvatar>();
            avatarList.Add(avatar);
            avatar.gameObject.SetActive(false);
        }
	}

	public void OnEnable()
	{
        // The same null check guards removal in OnDisable, so handlers are added and removed as a
        // pair.
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Rich_getinfo, onInfoCallBack);
            Socket.addCallBack(CMD.Rich_enter, onEnterCallBack);
            // A Rich_back reply is handled like Rich_enter, so stepping back also redraws and
            // plays the intro; Rich_reset reuses the plain info handler.
            Socket.addCallBack(CMD.Rich_back, onEnterCallBack);
            Socket.addCallBack(CMD.Rich_play, onPlayCallBack);
            Socket.addCallBack(CMD.Rich_autoplay, onAutoCallBack);
            Socket.addCallBack(CMD.Rich_event, onEventCallBack);
            Socket.addCallBack(CMD.Rich_reset, onInfoCallBack);
            Data.role.bind("coin", updateCoin);
            Data.role.bind("gold", updateGold);
            Data.role.bind("ticket", updateTicket);

            // When guide step 17002 finishes, the mystery guide flag is set and that step is
            // recorded as current.
            main.gameGuide.bindFinish(17002, delegate
            {
                Data.mystery.isGuide = true;
                Data.mystery.nowGuide = 17002;
            });

            main.gameGuide.bind(diceBtn.gameObject, new ArrayList(){ 17002, 17004, 17006, 17008, 17010, 17012 });
            SoundManager.PlayConnection("secret", false, 0);
            main.gameGuide.bind(returnBtn.gameObject, new ArrayList(){ 120001, 121001, 17014 }, default(Vector2), GuideManager.Dir.DOWN, false);
        }
	}

	public void OnDisable()
	{
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_getinfo, onInfoCallBack);
            Socket.removeCallBack(CMD.Rich_enter, onEnterCallBack);
            Socket.removeCallBack(CMD.Rich_back, onEnterCallBack);
            Socket.removeCallBack(CMD.Rich_play, onPlayCallBack);
            Socket.removeCallBack(CMD.Rich_autoplay, onAutoCallBack);
            
            Socket.removeCallBack(CMD.Rich_event, onEventCallBack);
            Socket.removeCallBack(CMD.Rich_reset, onInfoCallBack);
            Data.role.unbind("coin", updateCoin);
            Data.role.unbind("gold", updateGold);
            Data.role.unbind("ticket", updateTicket);
            // Stops the dice shuffle and the countdown repeats and closes event popups, so nothing
            // fires against a hidden panel and the next enable starts idle.
            CancelInvoke("showDownDice");
            CancelInvoke("checkRecover");
            
            //取消引导
            main.gameGuide.unbind(diceBtn.gameObject);

            this.map.move = false;
            this.clickGamePanel.gameObject.SetActive(false);
            this.digPanel.gameObject.SetActive(false);
            this.monsterPanel.gameObject.SetActive(false);
            this.buffPanel.gameObject.SetActive(false);

            main.gameGuide.unbind(returnBtn.gameObject);
        }
	}

	void onClick(GameObject go)
	{
        SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (go == returnBtn.gameObject)
		{
            Data.mystery.isGuide = false;
            main.showIndexPanel();
            main.playIndexMusic();
			main.hideMystery();
		}
		else if (go == freshBtn) //刷新本层
		{
			// A refresh is ignored while the party is still walking.
			if (map.move)
				return;
            selectPanel.show(Data.mystery.id);
		}
        else if (go == autoBtn) //自动协助（判断vip等级）
        {
            // Finds the lowest VIP level entry with dungeon_auto enabled. If none has it, the
            // requirement stays 0.
            int needVip = int.MaxValue;
            foreach (System.Collections.DictionaryEntry kv in Cache.VipList)
            {
                vip vipInfo = (vip)kv.Value;
                if (vipInfo.dungeon_auto == 1)
                {
                    needVip = Math.Min(needVip, vipInfo.level);
                }
            }
            // Example: entries at levels 3 and 5 with dungeon_auto 1 give needVip 3; a role at VIP
            // 2 then gets the warning panel for level 3.
            needVip = needVip == int.MaxValue ? 0 : needVip;
            
            if (Data.role.vip >= needVip)
            {
                // An auto value of 0 means the rule panel has not been acknowledged yet;
                // acknowledging it sets auto to 1, so later clicks send Rich_autoplay directly.
                if (Data.mystery.auto == 0)
                {
                    autoRulePanel.SetActive(true);
                }
                else
                {
                    Socket.Send(CMD.Rich_autoplay);
                }
            }
            else
            {
                main.showVipWarningPanel(needVip);
            }
        }
        else if (go == ruleCloseBtn || go == ruleOkBtn) //自动协助规则界面
        {
            // Close and OK both count as acknowledgement and start the auto run at once.
            Data.mystery.auto = 1;
            autoRulePanel.SetActive(false);
            Socket.Send(CMD.Rich_autoplay);
        }
		else if (go == leftBtn)
		{
			Socket.Send(CMD.Rich_back);
		}
		else if (go == RightBtn)
		{
			JsonData info = new JsonData();
			// The right arrow asks for the floor with the next id; the left arrow sends Rich_back
			// with no payload.
			info["id"] = Data.mystery.now.id + 1;
			Socket.Send(CMD.Rich_enter, info);
		}
		else if (go == goldBtn.gameObject)
		{
			dicePanel.gameObject.SetActive(true);
		}
		else if (go == diceBtn.gameObject)
		{
			JsonData info = new JsonData();
			info["id"] = 0;
			Socket.Send(CMD.Rich_play, info);
		}
		else if (onceBtn.gameObject == go)
        {
            // Leaves the screen first, then runs the timed roll loop in the background.
            main.showIndexPanel();
            main.playIndexMusic();
            main.hideMystery();
			onceCheck();
		}
	}

	/// <summary>
	/// Counts checkOnce passes and is reset by onceCheck; show() also reads it, re-entering the
	/// same floor instead of the next one when it is nonzero.
	/// </summary>
	int testCount = 0;
	const int maxCount = 12;
	void onceCheck()
	{
		testCount = 0;
		// Starts the chain checkOnce → sendDice → sendPlay → checkOnce, with a 0.2s delay between
		// each step.
		this.Invoke("checkOnce", 0.2f);
	}

	void checkOnce()
	{
		map.move = false;
		clickGamePanel.gameObject.SetActive(false);
		digPanel.gameObject.SetActive(false);
		monsterPanel.gameObject.SetActive(false);
		buffPanel.gameObject.SetActive(false);

		// During a battle this pass returns without scheduling another, so the chain ends.
		if (main.inBattle)
			return;

		testCount++;
		// Position is zero-based, so position + 1 == total means the last tile; with done 1 the
		// floor is cleared and the dialog re-enters the current floor id.
		if (Data.mystery.position + 1 == Data.mystery.total && Data.mystery.done == 1)
		{
            Dialog.show("[恭喜通关]", "您已经顺利把" + Data.mystery.now.name + "的BOSS干掉了，开始新的征程吧！", delegate(bool yes)
			{
				JsonData info = new JsonData();
				info["id"] = Data.mystery.now.id;
				Socket.Send(CMD.Rich_enter, info);
			}, 1, null);
			return;
		}

		// testCount rises before this test, so passes 1 to 11 roll and pass 12 stops: at most 11
		// rolls per run.
		if (testCount < maxCount)
		{
			this.Invoke("sendDice", 0.2f);
		}
	}

	void sendDice()
	{
		JsonData dice = new JsonData();
		dice["id"] = 0;
		Socket.Send(CMD.Rich_play, dice);
		// Each roll is followed 0.2s later by a Rich_event request and then another checkOnce
		// pass.
		this.Invoke("sendPlay", 0.2f);
	}

	void sendPlay()
	{
		JsonData data = new JsonData();
		data["params"] = 322;
		Socket.Send(CMD.Rich_event, data);
		this.Invoke("checkOnce", 0.2f);
	}

	void onEventCallBack(JsonData msg)
	{
		Data.mystery.initData(msg["data"]);

		// The next purchase price comes from row payUsed + 1; for example, payUsed 2 reads row 3's
		// cost. A missing row means the purchase limit is reached.
		dungeon_play info = (dungeon_play)Cache.DungeonPlayList[Data.mystery.payUsed + 1];
		if (info != null)
		{
			ResInfo cost = ResInfo.str2info(info.cost);
			goldTxt.text = cost.num + "";
		}
		else
		{
			goldTxt.text = "[FF0000]以达到购买上限";
		}

		checkState();
	}

	void onPlayCallBack(JsonData msg)
	{
		Data.mystery.initData(msg["data"]);

		// Data.mystery.point holds the rolled value; the animation leads on to the walk and the
		// tile event.
		showDiceMovie(Data.mystery.point);
		checkRecover();

		diceTxt.text = "秘境骰子:" + Data.bag.getItemCount(dungeon_dice_item.value);
	}

    /// <summary>
    /// 收到自动协助返回消息
    /// </summary>
    /// <param name="msg"></param>
    void onAutoCallBack(JsonData msg)
    {
        // The old position is captured before initData overwrites it, so autoPanel can show the
        // run from where it started.
        int oldPosition = Data.mystery.position;
        Data.mystery.initData(msg["data"]);
        Data.mystery.initAutoInfo();

        //收到消息显示面板
        autoPanel.show(oldPosition);
    }

	void onInfoCallBack(JsonData msg)
	{
		Data.mystery.initData(msg["data"]);
		// initData must run before init, and both before the map and show() read the new floor.
		Data.mystery.init();

		map.initMap(Data.mystery.now.background);
		show();
        
        //需要自动协助！
        if (needAutoPlay)
        {
            // Counts the free rolls plus the dice items in the bag; dungeon_dice_item is read
            // here, so the show() call above must already have cached it.
            if (Data.mystery.num + Data.bag.getItemCount(dungeon_dice_item.value) > 0)
            {
                autoReportPanel.gameObject.SetActive(false);
                Socket.Send(CMD.Rich_autoplay);
            }
            else
            {
                autoPanel.gameObject.SetActive(false);
                autoReportPanel.gameObject.SetActive(false);
                Tip.show("[FF0000]没有骰子了", 20);
            }
            needAutoPlay = false;
        }
	}

	void onEnterCallBack(JsonData msg)
	{
		// Enter and back replies redraw exactly like info replies, then add the floor intro.
		onInfoCallBack(msg);

		showStartMovie();
	}

	void updateCoin(object value)
	{
		// Unboxing needs the exact type: coin must arrive as long, while gold and ticket must
		// arrive as int.
		this.coinTxt.text = "" + StringUtil.formatCount((long)value);
	}

	void updateGold(object value)
	{
        moneyTxt1.text = "" + StringUtil.formatCount((int)value);
	}

	void updateTicket(object value)
	{
        moneyTxt2.text = "" + StringUtil.formatCount((int)value);
	}

	public void show()
    {
		// Settings are cached on the first show(), before a cleared floor returns. checkRecover,
		// the dice label and the auto-run's dice count depend on them, so show() must run first.
		if (recover_time == null)
		{
			recover_time = (setting_info)Cache.SettingInfo["rich_num_recover_time"];
			default_num = (setting_info)Cache.SettingInfo["rich_default_num"];
			dungeon_dice_item = (setting_info)Cache.SettingInfo["dungeon_dice_item"];
		}

		// On a cleared floor the dialog replaces the redraw and the return skips everything below.
		// Normal play (testCount 0) enters id + 1, and after the one-click loop it enters the same
		// id.
		if (Data.mystery.position + 1 == Data.mystery.total && Data.mystery.done == 1)
		{
            Dialog.show("恭喜通关", "您已经顺利把" + Data.mystery.now.name + "的BOSS干掉了，您将被传送至下一层，开始新的征程！", delegate(bool yes)
			{
				JsonData info = new JsonData();
                if (testCount == 0)
                {
                    info["id"] = Data.mystery.now.id + 1;
                }
                else
                {
                    info["id"] = Data.mystery.now.id;
                }
                Socket.Send(CMD.Rich_enter, info);
			}, 1, null);
			return;
		}

		checkState();

		// All five slots are hidden first, then one is shown per fightList entry, stopping at
		// five.
		for (int i = 0; i < 5; i++)
		{
			BaseAvatar avatar = avatarList[i] as BaseAvatar;
			avatar.gameObject.SetActive(false);
		}

		if (Data.hero.fightList != null)
		{
			int i = 0;
			foreach (DictionaryEntry kv in Data.hero.fightList)
			{
				BaseAvatar avatar = avatarList[i] as BaseAvatar;
				avatar.gameObject.SetActive(true);

				HeroInfo info = kv.Value as HeroInfo;
				avatar.show(info.mod);
				avatar.changeState = BaseAvatar.Action.stand;

				i++;

				if (i >= 5)
					break;
			}
			avatarGrid.Reposition();
		}

		dungeon info_dungeon = Data.mystery.now;
		nameTxt.text = info_dungeon.name;

		ItemInfo itemInfo_1 = ResInfo.str2item(info_dungeon.stone_res_1);
        ItemInfo itemInfo_2 = ResInfo.str2item(info_dungeon.stone_res_2);
		ItemInfo itemInfo_3 = ResInfo.str2item(info_dungeon.stone_res_3);

        // Each stone_res param is read as "min-max"; for example, "3-8" shows "数量：3~8". Both parts
        // must be present.
        string[] range_1 = StringUtil.Split(itemInfo_1.prams, "-");
        string[] range_2 = StringUtil.Split(itemInfo_2.prams, "-");
        string[] range_3 = StringUtil.Split(itemInfo_3.prams, "-");

        descTxt1.text = ItemConstants.getColorNameByQuality(itemInfo_1) + "\n数量：" + range_1[0] + "~" + range_1[1];
        descTxt2.text = ItemConstants.getColorNameByQuality(itemInfo_2) + "\n数量：" + range_2[0] + "~" + range_2[1];
        descTxt3.text = ItemConstants.getColorNameByQuality(itemInfo_3) + "\n数量：" + range_3[0] + "~" + range_3[1];

		showPercent();
		// For example, total 21 and position 5 give 5 / 20 = 0.25, and the last tile (20) fills
		// the bar to 1.
		per.fillAmount = Data.mystery.position / (Data.mystery.total - 1.0f);

		dungeon_play info_dungeon_play = (dungeon_play)Cache.DungeonPlayList[Data.mystery.payUsed + 1];
		if (info_dungeon_play != null)
		{
			ResInfo cost = ResInfo.str2info(info_dungeon_play.cost);
			goldTxt.text = cost.num + "";
		}
		else
		{
            goldTxt.text = "[FF0000]以达到购买上限";
		}

		diceTxt.text = "秘境骰子:" + Data.bag.getItemCount(dungeon_dice_item.value);

		// Cancelling before InvokeRepeating keeps repeated show() calls from stacking timers; the
		// direct call fills the labels without waiting one second.
		CancelInvoke("checkRecover");
		InvokeRepeating("checkRecover", 1, 1);
		checkRecover();

		events.show();

        checkDone();

		// A first value of 1 triggers this floor's guide once and is then cleared.
		if (Data.mystery.first == 1)
		{
			main.gameGuide.checkShow("secret:" + info_dungeon.id);
			Data.mystery.first = 0;
		}

        dungeon_auto_level = (setting_info)Cache.SettingInfo["dungeon_auto_level"];
        //判断等级
        if (Data.role.level >= Convert.ToInt32(dungeon_auto_level.value))
        {
            autoBtn.SetActive(true);
        }
        else
        {
            autoBtn.SetActive(false);
        }
	}

	void checkState()
	{
		if (this.state.gameObject == null)
			return;
		// The icon shows only for a non-empty effect. The sign of hp_per picks the gain or weak
		// icon, and zero hides it again.
		this.state.gameObject.SetActive(Data.mystery.effect != null && Data.mystery.effect.Count != 0);
		if (Data.mystery.effect != null && Data.mystery.effect.Count != 0)
		{
			int type = (int)Data.mystery.effect["hp_per"];
			if (type > 0)
				this.state.spriteName = "gainicon";
			else if (type < 0)
				this.state.spriteName = "weakicon";
			else
				this.state.gameObject.SetActive(false);
		}
	}

	void showMoveEvent()
	{
        //玩家移动结束才做战斗判定
        if (!map.move)
        {
            // For example, moving from tile 3 to tile 7 gives 4 steps for moveEvent to animate.
            int moveStep = Data.mystery.position - Data.mystery.oldposition;

            //每个格子走动画移动
            events.moveEvent(moveStep, delegate
            {
                for (int i = 0; i < avatarList.Count; i++)
                {
                    BaseAvatar avatar = avatarList[i] as BaseAvatar;
                    avatar.changeState = BaseAvatar.Action.stand;
                    avatar.showEmotion(BaseAvatar.Face.Exclamationmark);
                }
                map.move = false;
                showPercent();
                // The callback clears map.move, updates the progress text and opens the tile event
                // 0.5s later.
                this.Invoke("showEventPanel", 0.5f);

            });
            // Set right after moveEvent starts and cleared in its callback; the refresh button
            // checks this flag.
            map.move = true;
            for (int i = 0; i < avatarList.Count; i++)
            {
                BaseAvatar avatar = avatarList[i] as BaseAvatar;
                avatar.changeState = BaseAvatar.Action.walk;
            }
        }
	}

	void showEventPanel()
	{
		// Restores the controls that showDiceMovie disabled, then dispatches the tile event
		// through checkDone.
		events.mapEvent.gameObject.SetActive(false);
		goldBtn.isEnabled = diceBtn.isEnabled = true;

		dungeon_play info = (dungeon_play)Cache.DungeonPlayList[Data.mystery.payUsed + 1];
        
		leftBtn.SetActive(true);
		RightBtn.SetActive(true);
		returnBtn.isEnabled = true;
		checkDone();
	}
	/// <summary>
	/// 播放骰子动画
	/// </summary>
	/// <param name="count">点数</param>
	void showDiceMovie(int count)
	{
		// Navigation, purchase, roll and return stay disabled for the whole roll, so no second
		// request starts mid-animation.
		leftBtn.SetActive(false);
		RightBtn.SetActive(false);

		goldBtn.isEnabled = diceBtn.isEnabled = false;
		returnBtn.isEnabled = false;

		black.gameObject.SetActive(true);
		diceMovie.gameObject.SetActive(true);
		diceMovie.enabled = true;
		diceMovie.ResetToBeginning();
		diceMovie.Play();

		// The faces shuffle every 0.1s until the tween's finish handler cancels this repeat.
		InvokeRepeating("showDownDice", 0.1f, 0.1f);

		TweenPosition tp = diceMovie.GetComponent<TweenPosition>();
		tp.ResetToBeginning();
		tp.PlayForward();
		// The final true registers the handler as one-shot, so it runs once for this roll instead
		// of piling up.
		EventDelegate.Add(tp.onFinished, delegate
		{
			if (diceMovie.isPlaying)
			{
				diceMovie.Pause();
			}

			CancelInvoke("showDownDice");

			//展示骰子点数
			UISprite spr = diceMovie.GetComponent<UISprite>();
			// Sprite names are built from the roll; for example, 4 gives "DiceStop4" and "Dice4".
			spr.spriteName = "DiceStop" + count;

			diceImage1.spriteName = "Dice" + count;
			diceImage2.spriteName = "Dice" + count;

			spr.MakePixelPerfect();

			// 骰子投出后先停留0.3秒
			this.Invoke("hideDice", 0.3f);
		}, true);
	}

	void showDownDice()
	{
		// The integer Range excludes its upper bound, so the faces run from 1 to 6.
		diceImage1.spriteName = "Dice" + UnityEngine.Random.Range(1, 7);
		diceImage2.spriteName = diceImage1.spriteName;
	}

	void hideDice()
	{
		diceMovie.gameObject.SetActive(false);
		black.gameObject.SetActive(false);
		showMoveEvent();
	}

	void checkDone()
	{
		// A done value of 0 means the current tile's event is still unresolved; the event comes
		// from eventList at the current position.
		if (Data.mystery.done == 0)
		{
			dungeon_event info = (dungeon_event)Data.mystery.eventList[Data.mystery.position];
			// Id 0 resolves at once with params 0, id 1 opens digging and id 2 a fight; any other
			// id is routed by its type.
			if (info.id == 0)
			{
				for (int i = 0; i < avatarList.Count; i++)
				{
					BaseAvatar avatar = avatarList[i] as BaseAvatar;
					avatar.showEmotion(BaseAvatar.Face.dian);
				}
				JsonData data = new JsonData();
				data["params"] = 0;
				Socket.Send(CMD.Rich_event, data);
			}
			else if (info.id == 1) // 挖宝
			{
				digPanel.show(info);
			}
			else if (info.id == 2) // 战斗
			{
				monsterPanel.show(info);
			}
			else
			{
				JsonData data;
				switch (info.type)
				{
				case 1: // 战斗
					monsterPanel.show(info);
					break;
				case 6: // 剧情
					// The story tile is resolved with params 0 only after the talk panel calls
					// back.
					main.showTalkPanel(info.event_des, info.model_left, info.model, delegate
					{
					    data = new JsonData();
					    data["params"] = 0;
					    Socket.Send(CMD.Rich_event, data);
					});
					break;
				case 3: // 施赐
					givePanel.show(info);
					break;
                case 8: //神秘商队0.6
                    caravanPanel.show(info);
                    break;
				case 5: // BUFF
					buffPanel.show(info);
					break;
				case 2: // 抽奖
				case 4: // 押宝
				    clickGamePanel.show(info);
					break;
				// Types not listed are resolved at once with params 0, like id 0.
				default:
					data = new JsonData();
					data["params"] = 0;
					Socket.Send(CMD.Rich_event, data);
					break;
				}
			}

		}
	}

	public void checkRecover()
	{
		// Example: 250s left with a 100s recover time gives ceil(2.5) = 3 used, so a default of 10
		// leaves 7.
		int useNum = (int)Mathf.Ceil((Data.mystery.expireTime - Data.role.local_time) / (float)Convert.ToInt32(recover_time.value));
		useNum = Data.mystery.expireTime > Data.role.local_time ? useNum : 0;

		int nowNum = Convert.ToInt32(default_num.value) - useNum;
		nowNum = nowNum > 0 ? nowNum : 0;
		diceNum.text = "" + nowNum;

		// The role's "rich" value is updated only at 10 or fewer.
		if (nowNum <= 10)
		{
			Data.role.update("rich", nowNum);
		}

		// When full or past expiry, the countdown is cleared and the full default count is shown.
		if (nowNum == Convert.ToInt32(default_num.value) || Data.role.local_time - Data.mystery.expireTime > 0)
		{
			CDTxt.text = "";
			diceNum.text = "" + Convert.ToInt32(default_num.value);
			return;
		}

		// Continuing the example, 250 % 100 = 50 seconds until the next recovery.
		int secondsLeft = (Data.mystery.expireTime - Data.role.local_time) % Convert.ToInt32(recover_time.value);
        CDTxt.text = StringUtil.timeFormat(secondsLeft, false, false);
	}

	public void showPercent()
	{
        float progress = Data.mystery.position / (Data.mystery.total - 1.0f);
        // Rounds through a string to two decimals; for example, position 1 of total 4 gives
        // 0.3333, which becomes 0.33.
        progress = float.Parse(progress.ToString("#0.00"));
        percentTxt.text = "进度：" + progress * 100 + "%";
	}

	public void enter(int id)
	{
		// Both requests end in onInfoCallBack; only the Rich_enter path also goes through
		// onEnterCallBack and the intro.
		if (id == 0) // 进入最后解锁的层
		{
			Socket.Send(CMD.Rich_getinfo);
		}
		else
		{
			JsonData info = new JsonData();
			info["id"] = id;
			Socket.Send(CMD.Rich_enter, info);
		}
	}

    void showStartMovie()
    {
        startCount++;
        // The intro is skipped on the first call and while the shading is already showing, so it
        // never restarts midway.
        if (startCount == 1 || shading.activeSelf)
        {
            return;
        }
        shading.SetActive(true);
        leftImage.SetActive(true);

        floorTxt.text = "" + Data.mystery.now.id;

        TweenScale ts = shading.GetComponent<TweenScale>();
        ts.delay = 0;
        ts.duration = 0.3f;
        // The shading opens vertically from 0.01 to 1 over 0.3s; its one-shot finish handler
        // reverses it after a 1s delay, then hides both objects.
        ts.from = new Vector2(1f, 0.01f);
        ts.to = new Vector2(1f, 1);
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.ignoreTimeScale = false;
       
        EventDelegate.Add(ts.onFinished, delegate
        {
            ts.delay = 1;
            ts.duration = 0.3f;
            ts.from = new Vector2(1f, 1);
            ts.to = new Vector2(1f, 0.01f);
            ts.ignoreTimeScale = false;
            ts.ResetToBeginning();
            ts.PlayForward();
            EventDelegate.Add(ts.onFinished, delegate
            {
                shading.SetActive(false);
                leftImage.SetActive(false);
            }, true);
        }, true);

        TweenPosition tp1 = leftImage.GetComponent<TweenPosition>();
        tp1.delay = 0;
        tp1.duration = 0.3f;
        // The image slides in from x -500 to 0 alongside the opening shading.
        tp1.from = new Vector2(-500, 0);
        tp1.to = new Vector2(0, 0);
        tp1.ResetToBeginning();
        tp1.PlayForward();
        tp1.ignoreTimeScale = false;

        // This handler is attached to the shading tween, not to tp1, so the slide out to x 500
        // starts together with the shading's close.
        EventDelegate.Add(ts.onFinished, delegate
        {
            tp1.delay = 1;
            tp1.duration = 0.3f;
            tp1.from = new Vector2(0, 0);
            tp1.to = new Vector2(500, 0);
            tp1.ResetToBeginning();
            tp1.PlayForward();

        }, true);

    }
}
