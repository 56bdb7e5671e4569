/*
 * Shows a countdown reward: a hero portrait and an item list taken from settings, plus a six-digit
 * timer drawn with sprites. OnEnable calls show, which sets the deadline to the registration time
 * plus act_countdown_time minutes and starts reduceTime once per second. The get button stays
 * disabled until the countdown passes zero, and then it sends ActCountdown_reward and closes the
 * panel. OnDisable stops the timer and hides the tip sign on the index panel's giftBtn7.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FirstWelfarePanel : BaseMonoBehaviour
{
	public HeroListHeadItem heroItem;

	public UILabel descHeroTxt;

	public UILabel descBoxTxt;

	public UIButton getBtn;

	public UIButton closeBtn;

	private setting_info act_countdown_hero;

	private setting_info act_countdown_time;

	private setting_info act_countdown_awake;

	private setting_info act_countdown_hero_star;

	public Transform numTime;

	private List<UISprite> numList;

	private int showTime;

	public void Awake()
	{
		UIEventListener.Get(this.getBtn.gameObject).onClick = onClick;
		UIEventListener.Get(this.closeBtn.gameObject).onClick = onClick;
		this.numList = new List<UISprite> ();
		// numTime needs at least six children, taken in order as the timer's digit sprites.
		for (int i = 0; i < 6; i++) {
			this.numList.Add (this.numTime.GetChild (i).GetComponent<UISprite> ());
		}
	}

	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == getBtn.gameObject) {
			Socket.Send(CMD.ActCountdown_reward);
			main.hideFirstwelfare();
		} else if (go == closeBtn.gameObject) {
			main.hideFirstwelfare();
		}
	}

	public void OnEnable() {
		this.show ();
	}

	public void OnDisable() {
		main.indexPanel.giftBtn7.transform.Find ("tipNum").GetComponent<TipSign> ().hide ();
		CancelInvoke ("reduceTime");
	}

	public void show() {
		act_countdown_hero = (setting_info)Cache.SettingInfo ["act_countdown_hero"];
		act_countdown_time = (setting_info)Cache.SettingInfo ["act_countdown_time"];
		act_countdown_awake = (setting_info)Cache.SettingInfo ["act_countdown_awake"];
		act_countdown_hero_star = (setting_info)Cache.SettingInfo ["act_countdown_hero_star"];
		hero_info heroInfo = (hero_info)Cache.HeroList [Convert.ToInt32 (act_countdown_hero.value)];
		heroItem.show (heroInfo, false);
		heroItem.nameTxt.gameObject.SetActive (false);
		heroItem.newSign.SetActive(false);
		heroItem.kingSign.SetActive (false);
		heroItem.major.transform.localScale = new Vector3(0.6f,0.6f);

		List<ItemInfo> list = new List<ItemInfo> ();
		list = ResInfo.str2itemList (act_countdown_awake.value);
		descBoxTxt.text = string.Empty;
		for (int i = 0; i < list.Count; i++) {
			descBoxTxt.text += ItemConstants.getColorNameByQuality(list[i]) + "*" + StringUtil.formatCount(list[i].num) + "\n";
		}

		// The setting is in minutes; for example, reg_time 1000 with a value of 30 gives a
		// deadline of 2800.
		showTime = Data.role.reg_time + Convert.ToInt32(act_countdown_time.value) * 60;
		this.getBtn.isEnabled = false;

		// The first call runs at once, so the digits show before the first one-second repeat.
		reduceTime ();
		InvokeRepeating ("reduceTime", 1, 1);
	}

	public void reduceTime() {
		int leftTime = showTime - Data.role.local_time;
		if (leftTime >= 0) {			
			string str = StringUtil.timeFormat (showTime - Data.role.local_time,true,false);
			int index = 0;
			for (int i = 0; i < str.Length; i++) {
				// Skips positions 2, 5, 8 and so on, so a string like "01:23:45" fills the six
				// sprites with the digits 0 to 5 and drops the separators.
				if ((i + 1) % 3 != 0) {
					this.numList [index].spriteName = "multiple" + str [i];
					index += 1;
				}
			}
		} else {
			CancelInvoke("reduceTime");
			// Once the time has run out, the timer stops and the reward can be claimed.
			this.getBtn.isEnabled = true;
		}
	}
}
