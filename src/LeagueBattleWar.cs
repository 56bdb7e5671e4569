/*
 * Runs the city battle screen. OnEnable registers socket callbacks for attacks, kills, inspire,
 * joins, leaves, chat, rank updates and flag purchases, and OnDisable removes them and requests
 * war info. show() picks which of the two player slots and stones belong to the local side by
 * comparing the city's attacker with the own league, then fills the labels, ranked avatars and
 * ally figures. An attack click sets isAttack, plays the local animation, flies balls at the enemy
 * stone and sends the request; the server reply clears the lock and refreshes data and counters.
 * Ally figures come from preset inactive slots on each side and are tracked by uid in
 * addedMonsters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

//国战战场界面

public class LeagueBattleWar : BaseMonoBehaviour
{
	public GameObject returnBtn;
	public UILabel needTxt, restTxt, skillTxt, hasTxt, gradeTxt;
	public UISprite gradeSign;
	public GameObject skillSign;
	public UIButton changeBtn, chatBtn, skillBtn, atkBtn, aliveBtn;
	public GameObject talkbg;
	public UILabel showTxt, moraleTxt;
	public GameObject ball1, ball2;
	public LeagueWarStone stone1, stone2;
	public WarPlayerItem player1, player2;
	WarPlayerItem selfPlayer, otherPlayer;
	LeagueWarStone hitStone;
	public WarInfoItem warItem;
	public UISprite expLine, fill, skillRing;
	public UISpriteAnimation skillEffect;
	public UITexture battleBg;
	public GameObject downBg;
	public GameObject buyFlagBtn;
	public UILabel flagNumTxt;
	public WarPlayerItem[] leftShow;//左边怪物
	public WarPlayerItem[] rightShow;//右边怪物
	public LeagueWarWinPanel winPanel;
	public LeagueWarScorePanel scorePanel;
	public LeagueWarCityListPanel warListPanel;
	public GameObject scoreBtn;
	public UILabel scoreOpenTxt,cdTxt;
	public BaseAvatar rankAvatar1, rankAvatar2, rankAvatar3, rankAvatar4,rankAvatar5;
	List<BaseAvatar> avatarList;
	const float upMax = 180f;
	const float downMax = -130f;
	
	/// <summary>
	/// Every button shares onClick. The morale item and price settings cached here are later read
	/// by showHasTxt and the inspire button. The five rank avatars go into avatarList in order, so
	/// slot i shows topList[i].
	/// </summary>
	void Awake()
	{
		warListPanel = transform.parent.Find("WarListPanel").GetComponent<LeagueWarCityListPanel>();
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(changeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(chatBtn.gameObject).onClick = onClick;
		UIEventListener.Get(skillBtn.gameObject).onClick = onClick;
		UIEventListener.Get(atkBtn.gameObject).onClick = onClick;
		UIEventListener.Get(aliveBtn.gameObject).onClick = onClick;
		UIEventListener.Get(scoreBtn.gameObject).onClick = onClick;
		UIEventListener.Get(buyFlagBtn).onClick = onClick;
		league_war_add_morale_item_id = (setting_info)Cache.SettingInfo[("league_war_add_morale_item_id")];
		league_war_add_morale_pay = (setting_info)Cache.SettingInfo[("league_war_add_morale_pay")];
		player2.Avatar.changeDirect = BaseAvatar.Direct.Right;
		ballList = new ArrayList();
		avatarList = new List<BaseAvatar>();
		avatarList.Add(rankAvatar1);
		avatarList.Add(rankAvatar2);
		avatarList.Add(rankAvatar3);
		avatarList.Add(rankAvatar4);
		avatarList.Add(rankAvatar5);
		hideTalk();
	}

	/// <summary>
	/// Callbacks are registered only when Socket is set, and both attack commands share
	/// onCombatInfo. Resetting atkBtn and isAttack clears any attack lock left over from a previous
	/// visit.
	/// </summary>
	public void OnEnable()
	{
		if (Socket)
		{
			Data.role.bind("glory", showExpLine, true);
			Socket.addCallBack(CMD.League_combatWar, onCombatInfo); //普攻
			Socket.addCallBack(CMD.League_superWar, onCombatInfo); //超杀攻击
			Socket.addCallBack(CMD.League_inspire, onInspireInfo); //鼓舞
			Socket.addCallBack(CMD.League_kill, onKillInfo); //每次此人伤害
			Socket.addCallBack(CMD.League_joinwar, onJoinInfo); //有盟友进入战场
			Socket.addCallBack(CMD.League_leavewar, onLeaveInfo); //盟友离开战场
			Socket.addCallBack(CMD.Chat_msg, onMsg); //战场信息
			Socket.addCallBack(CMD.League_updateTop, onTopInfo);
			Socket.addCallBack(CMD.League_buylife, onBuyLifeBack);
			Data.leagueWar.bind("morale", onMorale, true);
		}
		main.nowPanel = gameObject;
		downBg.SetActive(false);
		atkBtn.isEnabled = true;
		isAttack = false;
		main.chatBtnPanel.transform.localPosition = new Vector3(0, -210f);
	}

	/// <summary>
	/// Removes the same callbacks that OnEnable added, then sends League_getWarInfo with no
	/// payload. CancelInvoke stops both the repeating showCD and any pending hideTalk.
	/// </summary>
	public void OnDisable()
	{
		if (Socket)
		{
			Data.role.unbind("glory", showExpLine);
			Socket.removeCallBack(CMD.League_combatWar, onCombatInfo); //普攻
			Socket.removeCallBack(CMD.League_superWar, onCombatInfo); //超杀攻击
			Socket.removeCallBack(CMD.League_inspire, onInspireInfo); //鼓舞
			Socket.removeCallBack(CMD.League_kill, onKillInfo); //每次此人伤害
			Socket.removeCallBack(CMD.League_joinwar, onJoinInfo); //有盟友进入战场
			Socket.removeCallBack(CMD.League_leavewar, onLeaveInfo); //盟友离开战场
			Socket.removeCallBack(CMD.Chat_msg, onMsg); //战场信息
			Socket.removeCallBack(CMD.League_updateTop, onTopInfo);
			Socket.removeCallBack(CMD.League_buylife, onBuyLifeBack);
			Socket.Send(CMD.League_getWarInfo, null, null);
			Data.leagueWar.unbind("morale", onMorale);
		}
		main.chatBtnPanel.transform.localPosition = new Vector3(0, -42f);
		main.nowPanel = main.leagueWar;
		downBg.SetActive(true);
		for (int i = 0; i < ballList.Count; i++)
		{
			GameObject ball = (GameObject)ballList[i];
			// A destroyed Unity object compares equal to null, so entries that are already gone
			// are skipped.
			if (ball != null)
			{
				Destroy(ball);
			}
		}
		ballList.Clear();
		CancelInvoke();
	}

	void onTopInfo(JsonData msg)
	{
		Data.leagueWar.initTopData(msg["data"]);
		showAvatar();
	}

	/// <summary>
	/// The kill counts are stored at once, but warItem is refreshed in playMovie's callback, which
	/// runs after an ally's attack animation or immediately when there is none. super is compared
	/// with 1 to choose the super attack.
	/// </summary>
	void onKillInfo(JsonData msg)
	{
		Data.leagueWar.cityInfo.defend_kill = (int) msg["data"]["defend_kill"]; //守城次数
		Data.leagueWar.cityInfo.attack_kill = (int) msg["data"]["attack_kill"]; //攻城次数
		int league_id = (int) msg["data"]["league_id"];
		int super = (int) msg["data"]["super"];
		playMovie(super, league_id, () =>
		{
			warItem.show(Data.leagueWar.cityInfo);
		});
	}

	void onJoinInfo(JsonData msg)
	{
		LeagueWarData.Enemy enemy = Data.leagueWar.joinEnemy(msg["data"]);
		// A joiner whose league equals the city's attacker goes on the left; everyone else goes on
		// the right.
		addSingleHero(enemy, enemy.league_id == Data.leagueWar.cityInfo.attack);
	}

	void onLeaveInfo(JsonData msg)
	{
		string uid = (string) msg["data"]["uid"];
		// Only an empty uid closes the screen; a leave message that carries a uid changes nothing
		// here.
		if (string.IsNullOrEmpty(uid))
		{
			//退出战场
			gameObject.SetActive(false);
		}
	}

	void onInspireInfo(JsonData msg)
	{
		// hurt is set before morale is updated, so the bound onMorale callback already reads the
		// new hurt value.
		Data.leagueWar.hurt = (int) msg["data"]["hurt"];
		Data.leagueWar.update("morale", (int) msg["data"]["morale"]);
		showHasTxt();
	}

	void onMorale(object value)
	{
		// Only a positive hurt gets a plus sign, e.g. 10 shows "+10%". A negative value keeps its
		// own minus, and zero shows "0%".
		string sign = Data.leagueWar.hurt > 0 ? "+" : string.Empty;
		moraleTxt.text = "当前士气" + Data.leagueWar.morale + ",伤害" + sign + Data.leagueWar.hurt + "%";
	}

	void onMsg(JsonData msg)
	{
		string text = msg["data"]["msg"].ToString();
		showTalkMsg(text);
	}

	/// <summary>
	/// Handles replies to both normal and super attacks. initData loads the reply before initBattle
	/// runs, and only then do showInfo and checkRecover read the refreshed super count, cooldown
	/// and remaining attempts.
	/// </summary>
	void onCombatInfo(JsonData msg) //国战普通攻击结果
	{
		int point = (int) msg["data"]["point"];
		Tip.show("[00ff00]国战积分+" + point + "[-]", 20);
		// Clears the click lock when the reply arrives, even if the 1 second delayCall has not
		// fired yet.
		isAttack = false;
		Data.leagueWar.initData(msg["data"]);
		Data.leagueWar.initBattle();
		atkBtn.isEnabled = true;
		Data.leagueWar.startTime = Data.role.local_time;
		showInfo();
		winPanel.show(Data.leagueWar.res, true);
		checkRecover();
	}

	void onBuyLifeBack(JsonData msg)
	{
		Data.leagueWar.life_num = (int) msg["data"]["life_num"];
		league_war_life_item = (setting_info)Cache.SettingInfo[("league_war_life_item")];
		flagNumTxt.text = "[D800FF]战斗旗帜:[FFFFFF]  " + Data.bag.getItemCount(league_war_life_item.value);
	}

	void showExpLine(object value)
	{
		// The bar is total glory over the next level's threshold: 300 glory against a threshold of
		// 500 gives 0.6 and "200" still needed. With no next-level entry, the bar is full and the
		// current level's name and icon are shown.
		league_war_glory gInfo = (league_war_glory)Cache.LeagueWarGloryList[(Data.role.glory_level)];
		league_war_glory gNextInfo = (league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level + 1];
		if (gNextInfo != null)
		{
			expLine.fillAmount = (float) Data.role.glory/gNextInfo.glory_num;
			needTxt.text = "到下个军阶还需功勋" + (gNextInfo.glory_num - Data.role.glory);
			gradeTxt.text = gInfo.name;
			gradeSign.spriteName = gInfo.icon;
			gradeSign.MakePixelPerfect();
		}
		else
		{
			expLine.fillAmount = 1f;
			needTxt.text = "你的功勋已满";
			gInfo = (league_war_glory)Cache.LeagueWarGloryList[(Data.role.glory_level)];
			gradeTxt.text = gInfo.name;
			gradeSign.spriteName = gInfo.icon;
			gradeSign.MakePixelPerfect();
		}
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == returnBtn)
		{
			JsonData data = new JsonData();
			data["id"] = Data.leagueWar.cityInfo.id;
			Socket.Send(CMD.League_leavewar, data, null);
		}
		else if (changeBtn.gameObject == go)
		{
			warListPanel.gameObject.SetActive(true);
		}
		else if (chatBtn.gameObject == go)
		{
			main.showChatPanel();
		}
		else if (scoreBtn == go)
		{
			// showScoreBtn refreshes the opening label first; an active label means no plunder
			// window is open, so the panel stays shut.
			showScoreBtn();
			if (scoreOpenTxt.gameObject.activeSelf)
			{
				Tip.show("[FF0000]抢夺时间未到", 20);
				return;
			}
			if (scorePanel == null)
			{
				// The score panel is loaded from the prefab on first use and then kept for later
				// clicks.
				scorePanel = ToolKit.loadPrefab<LeagueWarScorePanel>("panles/LeagueWarScorePanel",transform.parent, "LeagueWarScorePanel");
			}
			scorePanel.show();
		}
		else if (skillBtn.gameObject == go)
		{
			// isAttack blocks repeat clicks until the reply arrives or the 1 second delayCall
			// clears it.
			if (isAttack)
			{
				return;
			}
			// fill holds super over super_kill_max as set in showInfo, so the ring must be full
			// before a super attack.
			if (fill.fillAmount < 1f)
			{
				Tip.show("[ff0000]现在还不能放必杀[-]", 20);
				return;
			}
			MovieUtils.delayCall(gameObject, 1f, () =>
			{
				isAttack = false;
			});
			isAttack = true;
			selfPlayer.showSkillLight(() =>
			{
				selfPlayer.showAttack(true, hitStone, () =>
				{
					flyBall(hitStone.gameObject);
					JsonData data = new JsonData();
					// With a city id of 0 no request is sent, although the balls still fly.
					if (Data.leagueWar .cityInfo .id != 0)
					{
						data["id"] = Data.leagueWar.cityInfo.id;
						Socket.Send(CMD.League_superWar, data, null);
					}
				});
			});
		}
		else if (atkBtn.gameObject == go)
		{
			if (isAttack)
			{
				return;
			}
			league_war_life_item = (setting_info)Cache.SettingInfo[("league_war_life_item")];
			// An attack is refused only when both life items are at zero and showCount is also
			// zero. For example, 0 attempts left with 2 flags still allows an attack.
			if (Data.bag.getItemCount("life") + Data.bag.getItemCount(league_war_life_item.value) == 0 && showCount == 0)
			{
				Tip.show("[ff0000]您的攻击次数已用完[-]", 20);
				return;
			}
			MovieUtils.delayCall(gameObject, 1f, () =>
			{
				isAttack = false;
			});
			isAttack = true;
			selfPlayer.showAttack(false, hitStone, () =>
			{
				flyBall(hitStone.gameObject);
				JsonData data = new JsonData();
				if (Data.leagueWar.cityInfo.id != 0)
				{
					data["id"] = Data.leagueWar.cityInfo.id;
					Socket.Send(CMD.League_combatWar, data, null);
				}
			});
		}
		else if (aliveBtn.gameObject == go)
		{
			// An owned morale item is used directly. Without one, a diamond dialog shows the
			// configured price, and if its callback's check flag is true, addDiamondsTip records
			// it for this tip kind.
			long itemCount = Data.bag.getItemCount(league_war_add_morale_item_id.value);
			if (itemCount <= 0)
			{
				ResInfo info = ResInfo.str2info(league_war_add_morale_pay.value);
				DiamondsDialog.show("提示", "鼓舞需要花费" + info.num + "彩钻(优先消耗钻石)", Data.checkDiamondsTip(DiamondsTip.LeagueWarMorale),
									 (boo,check) =>
									 {
										if (boo)
										{
											Socket.Send(CMD.League_inspire, null, null);
											if (check)
											{
												Data.addDiamondsTip(DiamondsTip.LeagueWarMorale);
											}
										}
									}, null);
			}
			else
			{
				Socket.Send(CMD.League_inspire, null, null);
			}
		}
		else if (buyFlagBtn == go)
		{
			vip vipInfo = (vip)Cache.VipList[(Data.role.vip)];
			// Daily purchases are capped by the vip row's league_war_life. The price row is
			// life_num + 1, so the first purchase reads row 1, and a cap of 5 with 2 already
			// bought shows 3 remaining.
			if (Data.leagueWar.life_num >= vipInfo.league_war_life)
			{
				Tip.show("已到达当前萌神卡等级的购买上限", 20);
				return;
			}
			league_war_life dataInfo = (league_war_life)Cache.LeagueWarLifeList[Data.leagueWar.life_num + 1];
			int num = ResInfo.str2info(dataInfo.buy_num).num;
			int diamond = ResInfo.str2info(dataInfo.req).num;
			int restcount = vipInfo.league_war_life - Data.leagueWar.life_num;
			DiamondsDialog.show("提示", "购买" + num + "个[D800FF]战斗旗帜[FFFFFF]需要花费" + diamond + "彩钻(优先消耗钻石)今日还可购买[FFFF00]" + restcount + " [FFFFFF]次\n\n国战次数用完的情况下，每次攻击消耗一个国战旗帜", Data.checkDiamondsTip(DiamondsTip.LeagueWarLife),
									(boo,check) =>
									{
										if (boo)
										{
											Socket.Send(CMD.League_buylife, null, null);
											if (check)
											{
												Data.addDiamondsTip(DiamondsTip.LeagueWarLife);
											}
										}
									}, null);
		}
	}

	/// <summary>
	/// Text longer than 30 characters is cut to 30 plus "...", and text shorter than 5 characters
	/// gets seven trailing spaces. Each call restarts the scale pop and the 3.5 second hide timer,
	/// so the bubble stays up for 3.5 s after the latest message.
	/// </summary>
	public void showTalkMsg(string msg)
	{
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}
		talkbg.SetActive(true);
		if (msg.Length > 30)
		{
			msg = msg.Substring(0, 30) + "...";
		}
		else if (msg.Length < 5)
		{
			msg = msg + "       ";
		}
		showTxt.text = msg;
		var tween = MovieUtils.getComponent<TweenScale>(talkbg);
		tween.ignoreTimeScale = false;
		tween.duration = 0.15f;
		tween.from = new Vector3(0.75f, 0.75f);
		tween.delay = 0;
		tween.to = new Vector2(1f, 1f);
		tween.ResetToBeginning();
		tween.PlayForward();
		CancelInvoke("hideTalk");
		Invoke("hideTalk", 3.5f);
	}

	private void hideTalk()
	{
		talkbg.SetActive(false);
	}

	/// <summary>
	/// The attacking league uses player1 and hits stone2; the defending league uses player2 and
	/// hits stone1. The stone sprites are named after the attacker and defender league ids, so
	/// cityInfo must be filled before this is called.
	/// </summary>
	public void show()
	{
		gameObject.SetActive(true);
		if (Data.leagueWar .cityInfo .attack == Data.leagueWar.league)
		{
			selfPlayer = player1;
			otherPlayer = player2;
			hitStone = stone2;
		}
		else
		{
			otherPlayer = player1;
			selfPlayer = player2;
			hitStone = stone1;
		}
		stone1.stone.spriteName = "powerstone" + Data.leagueWar.cityInfo.attack;
		stone2.stone.spriteName = "powerstone" + Data.leagueWar.cityInfo.defend;
		otherPlayer.hide(false);
		selfPlayer.hide(true);
		selfPlayer.heroNameTxt.text = HeroConstants.getHeroName(Data.role.role_name, Data.role.quality);
		selfPlayer.Avatar.show(Data.role.mod);
		selfPlayer.selSign.gameObject.SetActive(true);
		battleBg.mainTexture = Res.getLeagueBg("map" + Data.leagueWar.cityInfo.city.battle_bg);
		showInfo();
		showAvatar();
		showMovie();
		showScoreBtn();
		checkRecover();
	}

	/// <summary>
	/// Each comma-separated window is read by character offsets 0, 3, 6 and 9 as HH:MM-HH:MM, and
	/// today_time is added to get absolute seconds. For example, "12:00-13:00" gives a start of
	/// today_time+43200 and an end of today_time+46800. Both arrays hold two entries, so the
	/// setting can list at most two windows. Inside a window the label is hidden; otherwise it
	/// names the next opening.
	/// </summary>
	private void showScoreBtn()
	{
		league_war_plunder_time = (setting_info)Cache.SettingInfo[("league_war_plunder_time")];
		string[] windows = league_war_plunder_time.value.Split(',');
		int[] startTime = new int[2];
		int[] endTime = new int[2];
		for (int i = 0; i < windows.Length; i++)
		{
			startTime[i] = Convert.ToInt32(windows[i].Substring(0, 2))*3600 + Convert.ToInt32(windows[i].Substring(3, 2))*60 + Data.leagueWar.today_time;
			endTime[i] = Convert.ToInt32(windows[i].Substring(6, 2))*3600 + Convert.ToInt32(windows[i].Substring(9, 2))*60 + Data.leagueWar.today_time;
		}
		if (startTime[0] > Data.role.local_time)
		{
			scoreOpenTxt.gameObject.SetActive(true);
			scoreOpenTxt.text = string.Format("{0}{1}", windows[0].Substring(0, 5), "可抢夺");
		}
		else if (endTime[0] < Data.role.local_time && Data.role.local_time < startTime[1])
		{
			scoreOpenTxt.gameObject.SetActive(true);
			scoreOpenTxt.text = string.Format("{0}{1}", windows[1].Substring(0, 5), "可抢夺");
		}
		else if (endTime[1] < Data.role.local_time)
		{
			scoreOpenTxt.gameObject.SetActive(true);
			scoreOpenTxt.text = string.Format("{0}{1}{2}", "明日", windows[0].Substring(0, 5), "可抢夺");
		}
		else
		{
			scoreOpenTxt.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows up to five ranked players and hides the slots beyond topList's length. Each click
	/// handler captures its own mInfo, so it opens that player's info panel.
	/// </summary>
	private void showAvatar()
	{
		for (int i = 0; i < avatarList.Count; i++)
		{
			BaseAvatar avatar = avatarList[i];
			UILabel nameTxt = avatar.transform.FindChild("nameTxt").GetComponent<UILabel>();
			UILabel scoreTxt = avatar.transform.FindChild("scoreTxt").GetComponent<UILabel>();
			UILabel leagueTxt = avatar.transform.FindChild("leagueTxt").GetComponent<UILabel>();
			if (Data.leagueWar.topList.Count > i)
			{
				LeagueWarData.RankPlayerInfo mInfo = Data.leagueWar.topList[i];
				avatar.show(mInfo.mod);
				avatar.gameObject.SetActive(true);
				nameTxt.text = HeroConstants.getHeroName(mInfo.role_name, mInfo.quality);
				scoreTxt.text = mInfo.score + "积分";
				avatar.transform.FindChild("posSign").GetComponent<UISprite>().spriteName = mInfo.pos + "icon";
				leagueTxt.text = Data.leagueWar.getLeagueColorStr(mInfo.league_id, mInfo.league_short);
				IndexPanel.RegistUIButton(avatar.gameObject, (GameObject go) =>
				{
					main.showPlayerInfoPanel(mInfo.uid);
				});
			}
			else
			{
				avatar.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Restarts the once-per-second cooldown label and derives the super ring from super over
	/// super_kill_max; for example, 3 of 5 gives 0.6. The ring effect and the skill sign appear
	/// only at 1 or above.
	/// </summary>
	private void showInfo()
	{
		CancelInvoke("showCD");
		InvokeRepeating("showCD", 1f, 1f);
		showCD();
		warItem.show(Data.leagueWar.cityInfo);
		setting_info sett = (setting_info)Cache.SettingInfo[("super_kill_max")];
		skillTxt.text = Data.leagueWar.super + "/" + sett.value;
		fill.fillAmount = (float)Data.leagueWar.super / Convert.ToInt32(sett.value);
		skillRing.fillAmount = fill.fillAmount;
		skillEffect.gameObject.SetActive(skillRing.fillAmount >= 1);
		skillSign.gameObject.SetActive(fill.fillAmount >= 1);
		showHasTxt();
	}
	
	private void showCD()
	{
		// The label is shown only while cd is still ahead of local_time.
		int cdTime = Data.leagueWar.cd - Data.role.local_time;
		cdTxt.gameObject.SetActive(cdTime > 0);
		if (cdTime > 0)
		{
			cdTxt.text = "冷却 " + StringUtil.timeFormat(cdTime, false, false);
		}
	}
	
	private void showHasTxt()
	{
		long itemCount = Data.bag.getItemCount(league_war_add_morale_item_id.value);
		if (itemCount <= 0)
		{
			ResInfo info = ResInfo.str2info(league_war_add_morale_pay.value);
			hasTxt.text = "鼓舞：" + info.num + "彩钻";
		}
		else
		{
			hasTxt.text = "拥有" + itemCount + "个";
		}
	}

	/// <summary>
	/// Deactivates every preset slot and resets the lists and the uid table before placing
	/// attackers on the left and defenders on the right. getRandomPlayer only picks inactive slots,
	/// so each call starts from an empty board.
	/// </summary>
	private void showMovie()
	{
		for (int i = 0; i < leftShow.Length; i++)
		{
			leftShow[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < rightShow.Length; j++)
		{
			rightShow[j].gameObject.SetActive(false);
		}
		leftMonstars = new ArrayList();
		rightMonstars = new ArrayList();
		if (addedMonsters != null)
		{
			addedMonsters.Clear();
		}
		addedMonsters = new Hashtable();
		showHeros(Data.leagueWar.attackList, true);
		showHeros(Data.leagueWar.defendList, false);
	}

	private WarPlayerItem getRandomHero(ArrayList list)
	{
		WarPlayerItem item=null;
		if (list != null && list.Count > 0)
		{
			// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1
			// can be picked.
			item = (WarPlayerItem)(list[UnityEngine.Random.Range(0, list.Count)]);
		}
		return item;
	}

	//播放战斗视频
	private void playMovie(int super,int league_id,System.Action callback)
	{
		// No ally attack animation is played while a battle scene is running, nor without a hero
		// on the killing side; the callback then runs at once.
		if (main.inBattle)
		{
			callback();
			return;
		}
		// A random left hero attacks stone2 for an attacker kill, and a random right hero attacks
		// stone1 otherwise, matching the sides set in show().
		WarPlayerItem leftHero = getRandomHero(leftMonstars);
		WarPlayerItem rightHero = getRandomHero(rightMonstars);
		if (league_id == Data.leagueWar.cityInfo.attack)
		{
			if (leftHero)
			{
				leftHero.showAttack(super == 1, stone2, callback);
			}
			else
			{
				callback();
			}
		}
		else
		{
			if (rightHero)
			{
				rightHero.showAttack(super == 1, stone1, callback);
			}
			else
			{
				callback();
			}
		}
	}

	//增加一个单元英雄
	private void addSingleHero(LeagueWarData.Enemy entry, bool isLeft)
	{
		// A null result means no free slot was left on that side, and the entry is then neither
		// shown nor added to a list.
		WarPlayerItem hero = creatHeros(entry, isLeft);
		if (hero)
		{
			if (isLeft)
			{
				leftMonstars.Add(hero);
			}
			else
			{
				rightMonstars.Add(hero);
			}
			hero.info = entry;
		}

		if (!hero)
		{
			Debuger.Log(hero);
		}
	}

	void showHeros(ArrayList heroArr,bool isLeft)
	{
		foreach (LeagueWarData.Enemy entry in heroArr)
		{
			addSingleHero(entry,isLeft);
		}
	}
	
	/// <summary>
	/// A uid that is already placed returns its existing figure rather than taking another slot.
	/// Otherwise a random inactive slot on the requested side is activated, faced toward its side,
	/// renamed after the uid and recorded in addedMonsters.
	/// </summary>
	WarPlayerItem creatHeros(LeagueWarData.Enemy hinfo,bool isLeft)
	{
		GameObject creature;
		if (addedMonsters.ContainsKey(hinfo.uid))
		{
			//已经增加该角色
			creature = (GameObject)addedMonsters[hinfo.uid];
			return creature.GetComponent<WarPlayerItem>();
		}
		else
		{
			//后续增加该角色
			WarPlayerItem[] sides = isLeft ? leftShow : rightShow;
			creature = getRandomPlayer(sides);
			if (creature != null)
			{
				creature.SetActive(true);
				WarPlayerItem hero = creature.GetComponent<WarPlayerItem>();
				TweenPosition tween = MovieUtils.getComponent<TweenPosition>(gameObject);
				hero.Avatar.changeDirect = isLeft ? BaseAvatar.Direct.Left : BaseAvatar.Direct.Right;
				tween.enabled = false;
				hero.skillEffect.gameObject.SetActive(false);
				if (hero)
				{
					hero.name = "WarPlayer" + hinfo.uid;
					hero.show(hinfo);
					addedMonsters.Add(hinfo.uid, creature);
					return hero;
				}
			}
			return null;
		}
	}
    

	/// <summary>
	/// Only inactive slots are candidates, and null is returned once every slot on the side is in
	/// use.
	/// </summary>
	private GameObject getRandomPlayer(WarPlayerItem[] list)
	{
		List<WarPlayerItem> alllist = new List<WarPlayerItem>();
		for (int i = 0; i < list.Length; i++)
		{
			if (!list[i].gameObject.activeSelf)
			{
				alllist.Add(list[i]);
			}
		}
		if (alllist.Count == 0)
		{
			return null;
		}
		return alllist[UnityEngine.Random.Range(0, alllist.Count)].gameObject;
	}
    
	/// <summary>
	/// showCount copies the server's remaining attempts and is read by the attack click check. The
	/// flag label counts the configured life item in the bag.
	/// </summary>
	public void checkRecover()
	{
		showCount = Data.leagueWar.num;
		restTxt.text = "国战次数：" + showCount;
		league_war_life_item = (setting_info)Cache.SettingInfo[("league_war_life_item")];
		flagNumTxt.text = "[D800FF]战斗旗帜:[FFFFFF]  " + Data.bag.getItemCount(league_war_life_item.value);
	}

	/// <summary>
	/// A stone named stone1 uses ball1 as the template and 252,782 as the target; any other stone
	/// uses ball2 and -252,782. Ten clones start with random delays of 0 to 0.8 s and durations of
	/// 0.5 to 1.7 s. Each clone destroys itself and leaves ballList when its tween finishes, and
	/// the true argument makes that handler run once.
	/// </summary>
	private void flyBall(GameObject stone)
	{
		GameObject tweenObj;
		Vector2 pos;

		if (stone.name == "stone1")
		{
			tweenObj = ball1;
			pos = new Vector2(252f, 782f);
		}
		else
		{
			tweenObj = ball2;
			pos = new Vector2(-252, 782f);
		}
		for (int i = 0; i < 10; i++)
		{
			GameObject getBall = NGUITools.AddChild(tweenObj.transform.parent.gameObject, tweenObj.gameObject);
			getBall.SetActive(true);
			TweenPosition tween = MovieUtils.getComponent<TweenPosition>(getBall);
			tween.delay = UnityEngine.Random.Range(0, 0.8f);
			tween.duration = 0.5f + UnityEngine.Random.Range(0, 1.2f);
			tween.from = tweenObj.transform.localPosition;
			tween.to = pos;
			tween.ResetToBeginning();
			tween.PlayForward();
			ballList.Add(getBall);
			EventDelegate.Add(tween.onFinished, () =>
			{
				Destroy(getBall);
				ballList.Remove(getBall);
			}, true);
		}
	}

	setting_info league_war_add_morale_item_id;
	setting_info league_war_add_morale_pay;
	private ArrayList ballList;
	/// <summary>
	/// Remaining attempts as of the last checkRecover.
	/// </summary>
	int showCount;
	private bool isAttack;
	/// <summary>
	/// Maps a uid to the GameObject of its placed figure; showMovie replaces it with a new table.
	/// </summary>
	Hashtable addedMonsters;
	ArrayList leftMonstars;
	ArrayList rightMonstars;
	setting_info league_war_life_item, league_war_plunder_time;
}
