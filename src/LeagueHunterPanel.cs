/*
 * Shows one league boss stage at a time from the cached boss list and lets the player page through
 * stages, attack the current one, or start an automatic run. Attack and auto both send a
 * League_boss request. The reply in onInfo refreshes Data.league and then either redraws the panel
 * or, for an auto reply, plays a win or lose animation. A win shows the reward popup, and one
 * second later showNext advances _nowId and sends another auto request, so the chain runs until a
 * loss or the last stage. The inAuto flag carries the running state between these callbacks and
 * keeps the black overlay up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LeagueHunterPanel : BaseMonoBehaviour
{
	public GameObject returnBtn;
	public UIButton attackBtn;
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject winSign;
	public GameObject loseSign;
	public GameObject autoBtn;
	public GameObject black;

	public BaseAvatar avatar;
	public UILabel rushTxt;
	public UILabel addTxt;
	public UILabel rankTxt;
	public UILabel nameTxt;
	public UILabel cpiTxt;
	public ItemBox itembox1;
	public ItemBox itembox2;
	public ItemBox itembox3;
	public ItemBox itembox4;
	public ItemBox itembox5;
	public ItemBox itembox6;
	public UIGrid grid;
	public GameObject bg;

	private ArrayList itemList;
	private int _nowId;
	/// <summary>
	/// Set once the League_boss callback is registered, so re-enabling does not register it twice
	/// and OnDestroy removes it only if it was added.
	/// </summary>
	private bool initCMD;
	private bool inAuto = false;
	private setting_info league_boss_auto_level; //自动显示的等级

	private void Awake() {
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(attackBtn.gameObject).onClick = onClick;
		UIEventListener.Get(leftBtn).onClick = onClick;
		UIEventListener.Get(rightBtn).onClick = onClick;
		UIEventListener.Get(autoBtn).onClick = onClick;
		itemList = new ArrayList(){itembox1, itembox2, itembox3, itembox4, itembox5, itembox6};
	}

	public void OnEnable() {
		if (Socket && !initCMD) {
			initCMD = true;
			Socket.addCallBack(CMD.League_boss, onInfo);
		}
		bg.SetActive(false);
	}

	public void OnDisable() {
		if (Socket) {
		}
		bg.SetActive(true);
	}
	
	public void OnDestroy() {
		if (initCMD) {
			Socket.removeCallBack(CMD.League_boss, onInfo);
		}
	}

	/// <summary>
	/// Data.league is refreshed first so that show() and the movies read the new boss_id. An auto
	/// value of 1 marks a reply to an auto request, and succ then picks the win or lose path; any
	/// other reply reopens the league panel and redraws the current stage.
	/// </summary>
	protected void onInfo(JsonData msg) {
		Data.league.initData(msg["data"]);
		int auto = (int)msg["data"]["auto"];
		int succ = (int)msg["data"]["succ"];
		if (auto == 1) {
			black.SetActive(true);
			if (succ == 1) {
				inAuto = true;
				winMovie();
			} else {
				inAuto = false;
				loseMovie();
			}
		} else {
			main.showLeaguePanel();
			show();
		}
	}

	private void onAutoInfoBack(JsonData msg) {
		int auto = 0;
		if (auto == 1) {
			winMovie();
		} else {
			loseMovie();
		}
	}

	/// <summary>
	/// A boss_id of 0 is treated as stage 1 and written back to Data.league, so later comparisons
	/// against boss_id use 1.
	/// </summary>
	public void show() {
		gameObject.SetActive(true);
		if (Data.league.boss_id == 0) {
			Data.league.boss_id = 1;
		}
		showMonster(Data.league.boss_id);
	}

	/// <summary>
	/// A bossId at or below zero is clamped to 1. If the cache lookup gives null, the entry keyed
	/// by the list's Count is shown instead.
	/// </summary>
	private void showMonster(int bossId) {
		if (bossId <= 0) {
			bossId = 1;
		}
		_nowId = bossId;
		league_boss info = Cache.LeagueBossList[bossId] as league_boss;
		if (info == null) {
			info = Cache.LeagueBossList[Cache.LeagueBossList.Count] as league_boss;
		}
		rankTxt.text = info.id  + "";
		monster_team cfg = Cache.MonsterTeamList[info.monster_id];
		nameTxt.text = cfg.name;
		cpiTxt.text = "战力 " + cfg.cpi;
		avatar.show(cfg.model);
		avatar.changeState = BaseAvatar.Action.stand;
		// The left arrow is hidden on stage 1 and the right arrow on stage Count, so paging
		// through _nowId stays within 1..Count; with 5 stages, stage 5 shows only the left arrow.
		leftBtn.SetActive(bossId > 1);
		rightBtn.SetActive(bossId < Cache.LeagueBossList.Count);
		// Only the player's current stage can be attacked, and stages below it show the win sign
		// as already cleared.
		attackBtn.isEnabled = info.id == Data.league.boss_id;
		winSign.SetActive(info.id < Data.league.boss_id);
		if (!inAuto) {
			black.SetActive(false);
		} else {
			black.SetActive(true);
		}
		loseSign.SetActive(false);
		league_boss_auto_level = Cache.SettingInfo["league_boss_auto_level"] as setting_info;
		// The auto button appears only once the role level reaches the numeric value of the
		// league_boss_auto_level setting.
		if (Data.role.level >= Convert.ToInt32(league_boss_auto_level.value)) {
			autoBtn.SetActive(true);
		} else {
			autoBtn.SetActive(false);
		}
		rushTxt.text = Data.league.boss_max == 0 ? "今日无人通关任何关卡" : "今日最高进度：[FF9933]" + Data.league.killer + "[-]突破第" + Data.league.boss_max + "关";
		addTxt.text = Data.league.boss_max == 0 ? string.Empty : getEffectStr(info);
		// All six boxes are hidden first so that a stage with fewer rewards leaves no stale boxes;
		// the next loop gives each reward its own box in order.
		for (int i = 0; i < itemList.Count; i++) {
			ItemBox item = itemList[i] as ItemBox;
			item.gameObject.SetActive(false);
		}
		List<ItemInfo> items = ResInfo.str2itemList(info.give_res);
		for (int i = 0; i < items.Count; i++) {
			ItemBox item = itemList[i] as ItemBox;
			item.show(items[i], true);
			item.gameObject.SetActive(true);
		}
		grid.Reposition();
	}

	/// <summary>
	/// Splits add_effect into key:value pairs on ";" and appends each localized property name with
	/// its value as a percentage, putting the joining word between pairs, then adds the closing
	/// word.
	/// </summary>
	private string getEffectStr(league_boss info) {
		string[] values = StringUtil.Split(info.add_effect, ";");
		string desc = "我国所有成员本关获得";
		for (int i = 0; i < values.Length; i++) {
			string[] kv = StringUtil.Split(values[i], ":");
			desc += Manager.Language.GetString("Equip.prop." + kv[0]) + " " + kv[1] + "%";
			if (i != values.Length - 1) {
				desc += "与";
			}
		}
		return desc + "加成";
	}

	/// <summary>
	/// Left and right change _nowId before showMonster reads it, so the field tracks the stage on
	/// screen.
	/// </summary>
	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (returnBtn == go) {
			gameObject.SetActive(false);
		} else if (attackBtn.gameObject == go) {
			// A plain attack sends League_boss with no payload and zeroes Data.role.league_boss,
			// the count that LeagueInfoPanel passes to its tip3 badge.
			Socket.Send(CMD.League_boss);
			Data.role.league_boss = 0;
		} else if (leftBtn == go) {
			showMonster(--_nowId);
		} else if (rightBtn == go) {
			showMonster(++_nowId);
		} else if (autoBtn == go) {
			// show() runs first so the display jumps back to the current stage before the auto=1
			// request goes out.
			show();
			JsonData data = new JsonData();
			data["auto"] = 1;
			Socket.Send(CMD.League_boss, data);
			Data.role.league_boss = 0;
		}
	}
		
	/// <summary>
	/// Two chained scale tweens run on the same TweenScale: from 3x to 0.7x in 0.3s, then back to
	/// 1x in 0.2s. Each onFinished is cleared before a new handler is added, so handlers from
	/// earlier runs do not fire again. The last step shows the reward for _nowId and schedules
	/// showNext after 1 second through Invoke, which finds it by name.
	/// </summary>
	private void winMovie() {
		winSign.SetActive(true);
		TweenScale ts = MovieUtils.getComponent<TweenScale>(winSign);
		ts.delay = 0f;
		ts.duration = 0.3f;
		ts.from = new Vector3(3f, 3f, 3f);
		ts.to = new Vector3(0.7f, 0.7f, 0.7f);
		ts.ResetToBeginning();
		ts.PlayForward();
		ts.onFinished.Clear();
		EventDelegate.Add(ts.onFinished, delegate() {
			ts.delay = 0f;
			ts.duration = 0.2f;
			ts.from = winSign.transform.localScale;
			ts.to = Vector3.one;
			ts.ResetToBeginning();
			ts.PlayForward();
			ts.onFinished.Clear();
			EventDelegate.Add(ts.onFinished, delegate() {
				league_boss info = Cache.LeagueBossList[_nowId] as league_boss;
				if (info == null) {
					info = Cache.LeagueBossList[Cache.LeagueBossList.Count] as league_boss;
				}
				main.awardGivePanel.show(info.give_res, true);
				main.awardGivePanel.tipTxt.gameObject.SetActive(false);
				Invoke("showNext", 1f);
				return;
			}, true);
			return;
		}, true);
	}
	
	/// <summary>
	/// Runs the same scale-in as winMovie, then fades the sign from alpha 1 to 0 while moving it
	/// from y -9 to 50 over 0.3s. The final handler restores the position and alpha, removes the
	/// TweenAlpha, hides the sign and calls show(), which leaves the panel on the current stage.
	/// </summary>
	private void loseMovie() {
		loseSign.SetActive(true);
		TweenScale ts = MovieUtils.getComponent<TweenScale>(loseSign);
		ts.delay = 0f;
		ts.duration = 0.3f;
		ts.from = new Vector3(3f, 3f, 3f);
		ts.to = new Vector3(0.7f, 0.7f, 0.7f);
		ts.ResetToBeginning();
		ts.PlayForward();
		ts.onFinished.Clear();
		EventDelegate.Add(ts.onFinished, delegate() {
			ts.delay = 0f;
			ts.duration = 0.2f;
			ts.from = loseSign.transform.localScale;
			ts.to = Vector3.one;
			ts.ResetToBeginning();
			ts.PlayForward();
			ts.onFinished.Clear();
			EventDelegate.Add(ts.onFinished, delegate() {
				TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(loseSign);
				ta.delay = 0f;
				ta.duration = 0.3f;
				ta.from = 1f;
				ta.to = 0f;
				ta.ResetToBeginning();
				ta.PlayForward();

				TweenPosition tp = MovieUtils.getComponent<TweenPosition>(loseSign);
				tp.delay = 0f;
				tp.duration = 0.3f;
				tp.from = new Vector3(0f, -9f);
				tp.to = new Vector3(0f, 50f);
				tp.ResetToBeginning();
				tp.PlayForward();
				tp.onFinished.Clear();
				EventDelegate.Add(tp.onFinished, delegate() {
					loseSign.transform.localPosition = new Vector3(0f, -9f);
					loseSign.GetComponent<UISprite>().alpha = 1f;
					Destroy(loseSign.GetComponent<TweenAlpha>());
					loseSign.SetActive(false);
					show();
					return;
				});
				return;
			}, true);
			return;
		}, true);
	}

	/// <summary>
	/// Hides the reward popup and restores the tip text that winMovie hid. On the last stage,
	/// inAuto is cleared and the panel is redrawn without a further request. Otherwise the next
	/// stage is displayed and recorded as Data.league.boss_id, and another auto request goes out,
	/// whose reply re-enters onInfo.
	/// </summary>
	private void showNext() {
		main.awardGivePanel.tipTxt.gameObject.SetActive(true);
		main.awardGivePanel.gameObject.SetActive(false);
		if (_nowId >= Cache.LeagueBossList.Count) {
			inAuto = false;
			show();
			return;
		} else {
			showMonster(++_nowId);
			Data.league.boss_id = _nowId;
		}
		JsonData data = new JsonData();
		data["auto"] = 1;
		Socket.Send(CMD.League_boss, data);
	}
}
