/*
 * Runs the equipment crafting and decomposition panel, and every action goes through the socket.
 * OnEnable registers the reply handlers and requests compose info. onInfo fills Data.mergy, then
 * show builds the tier popup, resets the checkboxes and calls showComposeInfo and showDecompose.
 * Button clicks send compose or decompose requests, and each reply refreshes the view. A compose
 * reply also plays ComposeMovie, which leads to delayShowItem and then AwardPanelMovie.
 * composeInfo and guideInfo are shared state that getNowComposeInfo resolves from the popup and
 * the type toggles, so it must run before either field is read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class NewEquipMergePanel : BaseMonoBehaviour
{
	public UIPopupList popupList;
	public UILabel popTxt;

	public UIToggle weaponToggle;
	public UIToggle armorToggle;
	public UIToggle ornamentsToggle;

	public MergyComposeItem composeItem1;
	public MergyComposeItem composeItem2;
	public MergyComposeItem composeItem3;
	public GameObject composeBtn;

	public UILabel stoneTxt;
	public UILabel stoneNeedTxt;
	public GameObject gouStone;

	public GameObject addBtn1;
	public GameObject addBtn2;
	public GameObject addBtn3;
	public GameObject addBtn4;

	public GameObject exchangeBtn;
	public UILabel exchangeTxt;

	public GameObject equipBtn;
	public TipSign tipSign;

	private List<ItemBox> showBoxList;
	public ItemBox getItemBox;

	public GameObject effectBlack;

	public GameObject tip;
	public UILabel tipTxt;

	/// <summary>
	/// Index of the next entry in Data.mergy.composeInfoList for the scrolling ticker; it advances
	/// once per finished scroll.
	/// </summary>
	private int tipCount;

	public MergyGuidePanel guidePanel;
	public MergyStoneGuidePanel stoneGuidePanel;

	public MergyComposeAwardPanel awardPanel;

	public new_equip_compose composeInfo;
	public new_equip_guide guideInfo;

	public UISpriteAnimation sLight1;
	public UISpriteAnimation sLight2;
	public UISpriteAnimation sLight3;

	public GameObject item1;
	public GameObject item2;
	public GameObject item3;

	public UISpriteAnimation bigLight;
	public UISprite progress;
	public UISprite luckyTypeSp;
	public UISprite dstone;

	public UILabel progressTxt;
	public UILabel luckyDescTxt;

	/// <summary>
	/// Holds the three small light animations so ComposeMovie and the big light's finish handler
	/// can restart or hide them together.
	/// </summary>
	private List<UISpriteAnimation> smallLightList;

	private setting_info new_equip_luck_max;
	private setting_info new_equip_exchange_level;

	public GameObject autoBtn;
	public GameObject decomposeBtn;
	public MergyItemList scroll;
	public GameObject gouGreen;
	public GameObject gouBlue;
	public GameObject gouPurple;
	public UILabel countTxt1;
	public UILabel countTxt2;
	public UILabel countTxt3;
	public GameObject noneSign;

	/// <summary>
	/// Routes every button and toggle to onClick, which tells them apart by identity; a popup
	/// change re-runs showComposeInfo through onStepChange.
	/// </summary>
	public void Awake ()
	{
		smallLightList = new List<UISpriteAnimation> ();
		smallLightList.Add (sLight1);
		smallLightList.Add (sLight2);
		smallLightList.Add (sLight3);

		UIEventListener.Get (weaponToggle.gameObject).onClick = onClick;
		UIEventListener.Get (armorToggle.gameObject).onClick = onClick;
		UIEventListener.Get (ornamentsToggle.gameObject).onClick = onClick;

		UIEventListener.Get (composeBtn).onClick = onClick;

		UIEventListener.Get (decomposeBtn).onClick = onClick;
		UIEventListener.Get (autoBtn).onClick = onClick;

		UIEventListener.Get (addBtn1).onClick = onClick;
		UIEventListener.Get (addBtn2).onClick = onClick;
		UIEventListener.Get (addBtn3).onClick = onClick;
		UIEventListener.Get (addBtn4).onClick = onClick;

		UIEventListener.Get (exchangeBtn).onClick = onClick;

		UIEventListener.Get (equipBtn).onClick = onClick;

		UIEventListener.Get (effectBlack).onClick = onClick;

		EventDelegate.Add (popupList.onChange, onStepChange);
	}

	public void onClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (weaponToggle.gameObject == go) {
			showComposeInfo ();
		} else if (armorToggle.gameObject == go) {
			showComposeInfo ();
		} else if (ornamentsToggle.gameObject == go) {
			showComposeInfo ();
		} else if (composeBtn == go) {
			// Re-resolves composeInfo so the request matches the popup and toggle state as it is
			// now.
			getNowComposeInfo ();

			int luckly = 0;
			// The stone checkbox is read through its check sprite's alpha, so any alpha above zero
			// counts as ticked. When the bag is short, the tip says this craft proceeds without
			// dragon stone, but the request still goes out with luckly set to 1.
			if (gouStone.GetComponent<UISprite> ().alpha > 0) {
				luckly = 1;

				ItemInfo info = ResInfo.str2item (composeInfo.req_extra);
				if (Data.bag.getItemCount (info.sysid) < info.num) {
					Tip.show ("[FF0000]龙石数量不足，本次为无龙石打造", 20);
				}
			}

			JsonData data = new JsonData ();
			data ["type"] = composeInfo.type;
			data ["level"] = composeInfo.step;
			data ["luckly"] = luckly;
			Socket.Send (CMD.RoleMerge_compose, data);
		} else if (decomposeBtn == go) {
			// This guard matters because decomposeValue(1) reads array[0]. op 0 only asks for a
			// preview; onDecompose shows it and sends op 1 after the player confirms.
			if (getGouItem ().Count == 0) {
				Tip.show ("[FF0000]请选择至少一个装备", 20);
			} else {
				JsonData data = new JsonData ();
				data ["type"] = 1;
				data ["value"] = decomposeValue (1);
				data ["op"] = 0;
				Socket.Send (CMD.RoleMerge_decompose, data);
			}
		} else if (autoBtn == go) {
			// Auto decompose sends type 0, so the value holds the ticked quality numbers (1 to 3)
			// rather than item ids.
			JsonData data = new JsonData ();
			data ["type"] = 0;
			data ["value"] = decomposeValue (0);
			data ["op"] = 0;
			Socket.Send (CMD.RoleMerge_decompose, data);
		} else if (addBtn1 == go) {
			main.showMergyGuidePanel (guideInfo.guide_1);
		} else if (addBtn2 == go) {
			main.showMergyGuidePanel (guideInfo.guide_2);
		} else if (addBtn3 == go) {
			main.showMergyGuidePanel (guideInfo.guide_3);
		} else if (addBtn4 == go) {
			main.showMergyGuidePanel (guideInfo.guide_extra);
		} else if (exchangeBtn == go) {
			stoneGuidePanel.show ();
		} else if (equipBtn == go) {
			main.hideMergePanel1 ();
			main.showEquipPanel ();
		}
	}

	public void OnEnable ()
	{
		// Runs only when a Socket exists. It registers five reply handlers, binds the new-item
		// flag and the guide steps, and then requests compose info, whose reply reaches onInfo and
		// then show.
		if (Socket) {
			Socket.addCallBack (CMD.RoleMerge_composeInfo, onInfo);
			Socket.addCallBack (CMD.RoleMerge_compose, onCompose);
			Socket.addCallBack (CMD.RoleMerge_decompose, onDecompose);
			Socket.addCallBack (CMD.RoleMerge_composeexchange, onExchange);
			Socket.addCallBack (CMD.RoleMerge_composebuy, onBuyBack);
			Data.equip.bind ("hasMergyNew", showEquipTip, true);

			main.gameGuide.bind (composeBtn.gameObject, new ArrayList (){ 24003 }, Vector2.zero, GuideManager.Dir.UP, false);
			main.gameGuide.bind (equipBtn.gameObject, new ArrayList (){ 24004 }, Vector2.zero, GuideManager.Dir.UP, false);

			Socket.Send (CMD.RoleMerge_composeInfo, null);
		}
	}

	public void OnDisable ()
	{
		// Mirrors OnEnable so the handlers and bindings don't pile up across enable cycles.
		if (Socket) {
			Socket.removeCallBack (CMD.RoleMerge_composeInfo, onInfo);
			Socket.removeCallBack (CMD.RoleMerge_compose, onCompose);
			Socket.removeCallBack (CMD.RoleMerge_decompose, onDecompose);
			Socket.removeCallBack (CMD.RoleMerge_composeexchange, onExchange);
			Socket.removeCallBack (CMD.RoleMerge_composebuy, onBuyBack);
			Data.equip.unbind ("hasMergyNew", showEquipTip);

			main.gameGuide.unbind (composeBtn.gameObject);
			main.gameGuide.unbind (equipBtn.gameObject);
		}
	}

	private void onBuyBack (JsonData msg)
	{
		showComposeInfo ();
	}

	private void onInfo (JsonData msg)
	{
		// The logs feed the ticker in tipTxtMovie. The show data fills MapList, which
		// showComposeInfo and onCompose look up with keys of the form step_type.
		Data.mergy.initComposeList (msg ["data"] ["logs"]);
		Data.mergy.initMapList (msg ["data"] ["show"]);
		show ();
	}

	private void onCompose (JsonData msg)
	{
		int type = (int)msg ["data"] ["type"];
		int step = (int)msg ["data"] ["level"];
		int key = (int)msg ["data"] ["show"];
		int value = (int)msg ["data"] ["value"];
		// The key is level then type, so level 2 and type 3 give "2_3". The cast assumes onInfo
		// already stored that entry.
		string layer = step + "_" + type;
		MergyData.Map map = (MergyData.Map)Data.mergy.MapList [layer];
		// Updates the stored luck grade and progress in place, so the showComposeInfo call below
		// sees the new values.
		map.key = key;
		map.value = value;
		// Stores the crafted item first, because AwardPanelMovie reads Data.equip.getItemInfo when
		// it runs 0.5 s later.
		Data.equip.initGetItemInfo (msg ["data"] ["item"]);
		ComposeMovie ();
		showComposeInfo ();
		showDecompose ();
	}

	private void onDecompose (JsonData msg)
	{
		int type = (int)msg ["data"] ["type"];
		// op 0 is the preview reply. It builds a line such as "green equipment x3,blue equipment
		// x1" from counts keyed by quality, adds the reward list, and asks for confirmation.
		if ((int)msg ["data"] ["op"] == 0) {
			string res = msg ["data"] ["res"].ToString ();
			string getItemStr = string.Empty;
			IDictionary counts = msg ["data"] ["counts"];
			foreach (DictionaryEntry de in counts) {
				if (getItemStr == string.Empty) {
					getItemStr += getColorType (de.Key.ToString ()) + "x" + de.Value.ToString ();
				} else {
					getItemStr += "," + getColorType (de.Key.ToString ()) + "x" + de.Value.ToString ();
				}
			}
			string itemStr = string.Empty;
			List<ItemInfo> awards = ResInfo.str2itemList (res);
			for (int i = 0; i < awards.Count; i++) {
				if (itemStr == string.Empty) {
					itemStr += ItemConstants.getColorNameByQuality (awards [i]) + "x" + StringUtil.formatCount (awards [i].num);
				} else {
					itemStr += "," + ItemConstants.getColorNameByQuality (awards [i]) + "x" + StringUtil.formatCount (awards [i].num);
				}
			}
			// The dialog says 50% of the crafting materials come back and dragon stone does not.
			// On yes, decomposeValue is evaluated again at that moment, so it uses the ticks as
			// they are then.
			Dialog.show ("提示", "将分解: " + getItemStr + "\n \n获得: " + itemStr + "\n \n(返还打造消耗材料的50%,龙石不返还)", (yes) => {
				if (yes) {
					JsonData data = new JsonData ();
					data ["type"] = type;
					data ["value"] = decomposeValue (type);
					data ["op"] = 1;
					Socket.Send (CMD.RoleMerge_decompose, data);
				}
			});
		} else {
			// op 1 means the decompose happened, so materials and the equipment list are redrawn.
			showComposeInfo ();
			showDecompose ();
		}
	}

	public void onExchange (JsonData msg)
	{
		int id = (int)msg ["data"] ["id"];
		// Redraws the stone count, then refreshes only the stone guide row for the exchanged id,
		// if that row exists.
		showComposeInfo ();
		MergyStoneGuideItem item = stoneGuidePanel.getStoneItemById (id);
		if (item != null) {
			item.show (item._info);
		}
	}

	public void show ()
	{
		popupList.items.Clear ();
		// Walks tiers 1 to 4. A tier whose end_level is below the role level is listed. The first
		// tier that covers the role level is listed and selected, and the loop stops there. With
		// tiers ending at 30 and 50 and a role at level 45, tier 1 is listed and tier 2 is listed
		// and selected; tiers 3 and 4 are left out. Popup position i maps to step i+1 in
		// getNowComposeInfo.
		for (int i = 1; i <= 4; i++) {
			new_equip_compose com = (new_equip_compose)Cache.NewEquipComposeList [i];
			if (com.end_level < Data.role.level) {
				string str = com.desc + "打造";
				popupList.items.Add (str);
			} else {
				if (com.start_level <= Data.role.level && Data.role.level <= com.end_level) {
					string str = com.desc + "打造";
					popupList.items.Add (str);
					popupList.value = str;
					popTxt.text = str;
					break;
				}
			}
		}

		// Each show starts with the stone box and all three quality boxes ticked.
		gouStone.transform.parent.GetComponent<UIToggle> ().value = true;
		gouGreen.transform.parent.GetComponent<UIToggle> ().value = true;
		gouBlue.transform.parent.GetComponent<UIToggle> ().value = true;
		gouPurple.transform.parent.GetComponent<UIToggle> ().value = true;
		//龙石按钮状态
		new_equip_exchange_level = (setting_info)Cache.SettingInfo ["new_equip_exchange_level"];
		// The exchange button enables at the configured level. The label, reading "opens at level
		// N", shows only while the role is below that level.
		exchangeBtn.GetComponent<UIButton> ().isEnabled = Data.role.level >= Convert.ToInt32 (new_equip_exchange_level.value);
		exchangeTxt.gameObject.SetActive (Data.role.level < Convert.ToInt32 (new_equip_exchange_level.value));
		exchangeTxt.text = new_equip_exchange_level.value + "级开放";

		showTipTxt ();
		showComposeInfo ();
		showDecompose ();
	}

	private void showTipTxt ()
	{
		if (Data.mergy.composeInfoList.Count != 0) {
			tip.SetActive (true);
			tipTxtMovie ();
		} else {
			tip.SetActive (false);
		}
	}

	private void tipTxtMovie ()
	{
		// Stops the ticker and hides it once every log entry has scrolled past.
		if (tipCount >= Data.mergy.composeInfoList.Count) {
			tip.SetActive (false);
			return;
		}
		tipTxt.transform.localPosition = new Vector3 (700, 0, 0);
		tipTxt.text = Data.mergy.composeInfoList [tipCount].ToString ();
		// Each entry scrolls from x 600 to x -600 over 13 s. The one-shot finish handler then
		// advances tipCount and starts the next entry, which chains through the whole list.
		TweenPosition pos = MovieUtils.getComponent<TweenPosition> (tipTxt.gameObject);
		pos.delay = 0;
		pos.duration = 13f;
		pos.from = new Vector3 (600, 0, 0);
		pos.to = new Vector3 (-600, 0, 0);
		pos.ResetToBeginning ();
		pos.PlayForward ();
		EventDelegate.Add (pos.onFinished, () => {
			tipCount++;
			tipTxtMovie ();
		}, true);
	}

	private void showComposeInfo ()
	{
		// Resolves composeInfo first, because everything below reads it.
		getNowComposeInfo ();
		composeItem1.show (ResInfo.str2item (composeInfo.req_1));
		composeItem2.show (ResInfo.str2item (composeInfo.req_2));
		composeItem3.show (ResInfo.str2item (composeInfo.req_3));
		ItemInfo stone = ResInfo.str2item (composeInfo.req_extra);
		//stoneTxt
		stoneTxt.text = (Data.bag.getItemCount (stone.sysid) >= stone.num ? "[00FF00]" : "[FF0000]") + Data.bag.getItemCount (stone.sysid) + "/" + stone.num;
		//stoneNeed
		stoneNeedTxt.text = "使用" + ItemConstants.getColorNameByQuality (stone);
		//dstoneSprite
		dstone.spriteName = "dstone" + composeInfo.step;
		//progressSp
		new_equip_luck_max = (setting_info)Cache.SettingInfo ["new_equip_luck_max"];
		// Uses the same step_type key as onCompose. map.key is a luck quality grade, where 4 to 7
		// map to orange, red, gold and dark gold in the switch below.
		string layer = composeInfo.step + "_" + composeInfo.type;
		MergyData.Map map = (MergyData.Map)Data.mergy.MapList [layer];
		// Type 1 selects "mequipword3".
		luckyTypeSp.spriteName = "mequipword" + (composeInfo.type + 2);

		//臻品显示
		progress.spriteName = "stoneexp" + (map.key - 3);
		// Grade 4 selects "stoneexp1". A value of 30 against a configured max of 100 fills 0.3 of
		// the bar.
		progress.fillAmount = (float)map.value / Convert.ToInt32 (new_equip_luck_max.value);
		string luck = string.Empty;
		switch (map.key) {
		case 4:
			luck = "橙色:" + map.value + "/" + new_equip_luck_max.value;
			break;
		case 5:
			luck = "红色:" + map.value + "/" + new_equip_luck_max.value;
			break;
		case 6:
			luck = "金色:" + map.value + "/" + new_equip_luck_max.value;
			break;
		case 7:
			luck = "暗金:" + map.value + "/" + new_equip_luck_max.value;
			break;
		default:
			break;
		}
		// Any grade outside 4 to 7 leaves luck empty, so the label shows no text.
		progressTxt.text = ItemConstants.getColorNameByQuality (luck, map.key + 1);

		new_equip_compose luckyInfo = new new_equip_compose ();
		// Finds the compose entry whose step equals map.key - 3 and whose type matches, and shows
		// its luck description. If none matches, luckyInfo stays at the last enumerated entry.
		foreach (DictionaryEntry one in Cache.NewEquipComposeList) {
			luckyInfo = (new_equip_compose)one.Value;
			if (luckyInfo.step == map.key - 3 && luckyInfo.type == composeInfo.type) {
				break;
			}
		}
		luckyDescTxt.text = luckyInfo.luck_desc;
	}

	private void showDecompose ()
	{
		// Only qualities above 3 get their own row. Qualities 1 to 3 are just counted for the
		// auto-decompose checkboxes.
		ArrayList array = Data.bag.getEquipByType (ItemInfo.EquipAll);
		ArrayList list = new ArrayList ();
		for (int i = 0; i < array.Count; i++) {
			ItemInfo item = (ItemInfo)array [i];
			if (item.baseInfo.effect_base > 3) {
				list.Add (item);
			}
		}
		// ItemCpiCompare orders the rows by cpi, highest first.
		list.Sort (new ItemCpiCompare ());
		scroll.removeItems ();
		if (list != null) {
			for (int i = 0, length = list.Count; i < length; i++) {
				ItemInfo item = (ItemInfo)list [i];
				scroll.addItem (item, true).SetActive (true);
			}
		}
		scroll.Reposition ();
		noneSign.SetActive (list.Count == 0);

		int greenNum = 0;
		int blueNum = 0;
		int purpleNum = 0;
		for (int i = 0; i < array.Count; i++) {
			ItemInfo item = (ItemInfo)array [i];
			if (item.baseInfo.effect_base == 1) {
				greenNum++;
			} else if (item.baseInfo.effect_base == 2) {
				blueNum++;
			} else if (item.baseInfo.effect_base == 3) {
				purpleNum++;
			}
		}
		// Each label reads like "(5)".
		countTxt1.text = string.Format ("{0}{1}{2}", "(", greenNum, ")");
		countTxt2.text = string.Format ("{0}{1}{2}", "(", blueNum, ")");
		countTxt3.text = string.Format ("{0}{1}{2}", "(", purpleNum, ")");
	}

	public ArrayList getGouItem ()
	{
		// Collects the info of list rows whose check mark is active, in hierarchy order.
		MergyListItem[] comps = scroll.GetComponentsInChildren<MergyListItem> ();
		ArrayList array = new ArrayList ();
		for (int i = 0; i < comps.Length; i++) {
			if (comps [i].gou.activeSelf) {
				array.Add (comps [i].info);
			}
		}
		return array;
	}

	private void getNowComposeInfo ()
	{
		int step = 0;
		int type = 0;
		// The step is the popup position plus one. If the value isn't found, step stays 0, and
		// type stays 0 when no toggle is on.
		for (int i = 0; i < popupList.items.Count; i++) {
			if (popupList.value == popupList.items [i]) {
				step = i + 1;
			}
		}

		if (weaponToggle.value) {
			type = 1;
		} else if (armorToggle.value) {
			type = 2;
		} else if (ornamentsToggle.value) {
			type = 3;
		}

		// If no entry matches step and type, composeInfo keeps its previous value. guideInfo is
		// then looked up for that entry.
		foreach (DictionaryEntry one in Cache.NewEquipComposeList) {
			new_equip_compose com = (new_equip_compose)one.Value;
			if (com.step == step && com.type == type) {
				composeInfo = com;
				break;
			}
		}
			
		foreach (DictionaryEntry one in Cache.NewEquipGuideList) {
			new_equip_guide info = (new_equip_guide)one.Value;
			if (info.step == composeInfo.step && info.type == composeInfo.type) {
				guideInfo = info;
				break;
			}
		}
	}

	/// <summary>
	/// For type 1, returns the ticked item ids joined by commas, such as "101,205". This needs at
	/// least one ticked item. For type 0, returns the ticked qualities, so green and purple give
	/// "1,3", and nothing ticked gives an empty string. Any other type returns an empty string.
	/// </summary>
	private string decomposeValue (int type)
	{
		string value = string.Empty;
		if (type == 1) {
			ArrayList array = getGouItem ();
			value += ((ItemInfo)array [0]).id + string.Empty;
			if (array.Count > 1) {
				for (int i = 1; i < array.Count; i++) {
					value += "," + ((ItemInfo)array [i]).id;
				}
			}
		} else if (type == 0) {
			if (gouGreen.GetComponent<UISprite> ().alpha > 0) {
				value += "1";
			}
			if (gouBlue.GetComponent<UISprite> ().alpha > 0) {
				if (value == string.Empty) {
					value += "2";
				} else {
					value += ",2";
				}
			}
			if (gouPurple.GetComponent<UISprite> ().alpha > 0) {
				if (value == string.Empty) {
					value += "3";
				} else {
					value += ",3";
				}
			}
		}
		return value;
	}

	private void onStepChange ()
	{
		showComposeInfo ();
	}

	/// <summary>
	/// Maps the quality digits "1" to "7" to NGUI colour-tagged equipment names; any other string
	/// yields an empty string.
	/// </summary>
	private string getColorType (string str)
	{
		string value = string.Empty;
		if (str == "1") {
			value = "[01e402]绿色装备[-]";
		} else if (str == "2") {
			value = "[00e4ff]蓝色装备[-]";
		} else if (str == "3") {
			value = "[d200ff]紫色装备[-]";
		} else if (str == "4") {
			value = "[ff8026]橙色装备[-]";
		} else if (str == "5") {
			value = "[ff0808]红色装备[-]";
		} else if (str == "6") {
			value = "[ffc926]金色装备[-]";
		} else if (str == "7") {
			value = "[cfb035]暗金装备[-]";
		}
		return value;
	}

	public void ComposeMovie ()
	{
		// Cancelling first keeps a quick second compose from firing delayShowItem twice.
		CancelInvoke ("delayShowItem");
		for (int i = 0; i < smallLightList.Count; i++) {
			UISpriteAnimation light = smallLightList [i];
			light.gameObject.SetActive (true);
			light.ResetToBeginning ();
			light.Play ();
		}
		delayShowMovie ();
		// The award panel opens 0.5 s after the lights start.
		Invoke ("delayShowItem", 0.5f);
	}

	private void delayShowMovie ()
	{
		bigLight.gameObject.SetActive (true);
		bigLight.ResetToBeginning ();
		bigLight.Play ();
		// Clears old handlers before adding the new one, so repeated composes don't stack hide
		// callbacks. When the big light finishes, it hides all four lights.
		bigLight.onFinished.Clear ();
		EventDelegate.Add (bigLight.onFinished, () => {
			for (int i = 0; i < smallLightList.Count; i++) {
				UISpriteAnimation light = smallLightList [i];
				light.gameObject.SetActive (false);
			}
			bigLight.gameObject.SetActive (false);
		});
	}

	private void delayShowItem ()
	{
		// Hides the three item slots before the award panel animates.
		item1.SetActive (false);
		item2.SetActive (false);
		item3.SetActive (false);
		AwardPanelMovie ();
	}

	public void AwardPanelMovie ()
	{
		SoundUtils.PlaySFX ("win");
		//新式装备 awardPanel 显示
		awardPanel.show (Data.equip.getItemInfo);
		awardPanel.gameObject.SetActive (true);
		awardPanel.mBg.transform.localScale = new Vector3 (1, 0, 0);
		awardPanel.infoBg.transform.localPosition = new Vector3 (-637, 125, 0);
		awardPanel.effect1.gameObject.SetActive (false);
		awardPanel.effect2.gameObject.SetActive (false);
		awardPanel.effectRound.SetActive (false);
		awardPanel.effectStar.gameObject.SetActive (false);

		// Three stages run in order. The background opens over 0.3 s, then the info panel slides
		// in over 0.2 s, then the quality effects play. The star effect starts at once and runs
		// alongside them.
		TweenScale tweenScale = MovieUtils.getComponent<TweenScale> (awardPanel.mBg);
		tweenScale.delay = 0f;
		tweenScale.duration = 0.3f;
		tweenScale.from = new Vector3 (1, 0, 0);
		tweenScale.to = new Vector3 (1, 1, 1);
		tweenScale.ResetToBeginning ();
		tweenScale.PlayForward ();
		// The tween components are reused, so their finish lists are cleared to stop handlers from
		// earlier composes from firing again.
		tweenScale.onFinished.Clear ();
		EventDelegate.Add (tweenScale.onFinished, () => {
			TweenPosition tweenPosition = MovieUtils.getComponent<TweenPosition> (awardPanel.infoBg);
			tweenPosition.delay = 0f;
			tweenPosition.duration = 0.2f;
			tweenPosition.from = new Vector3 (-637, 125, 0);
			tweenPosition.to = new Vector3 (0, 125, 1);
			tweenPosition.ResetToBeginning ();
			tweenPosition.PlayForward ();
			tweenPosition.onFinished.Clear ();
			EventDelegate.Add (tweenPosition.onFinished, () => {
				// Effects play only for quality 1 or higher. The ring sprite is "magicr" plus
				// quality minus 1, so quality 4 gives "magicr3". effect2 follows 0.2 s after
				// effect1 through showEffect2.
				if (Data.equip.getItemInfo.baseInfo.effect_base >= 1) {
					awardPanel.effect1.gameObject.SetActive (true);
					awardPanel.effect2.gameObject.SetActive (true);
					awardPanel.effectRound.SetActive (true);
					awardPanel.effectRound.GetComponent<UISprite> ().spriteName = "magicr" + (Data.equip.getItemInfo.baseInfo.effect_base - 1);
					awardPanel.effectRound.transform.localScale = new Vector3 (0.01f, 0.01f, 1);
					TweenScale ts = awardPanel.effectRound.GetComponent<TweenScale> ();
					ts.duration = 0.3f;
					ts.delay = 0f;
					ts.enabled = true;
					ts.ResetToBeginning ();
					ts.PlayForward ();
					awardPanel.effect1.ResetToBeginning ();
					awardPanel.effect1.Play ();
					EventDelegate.Add (awardPanel.effect1.onFinished, () => {
						awardPanel.effect1.gameObject.SetActive (false);
					}, true);
					CancelInvoke ("showEffect2");
					Invoke ("showEffect2", 0.2f);
				}
			}, true);

		}, true);

		awardPanel.effectStar.gameObject.SetActive (true);
		awardPanel.effectStar.ResetToBeginning ();
		awardPanel.effectStar.Play ();
		EventDelegate.Add (awardPanel.effectStar.onFinished, () => {
			awardPanel.effectStar.gameObject.SetActive (false);
		}, true);
	}

	private void showEffect2 ()
	{
		awardPanel.effect2.ResetToBeginning ();
		awardPanel.effect2.Play ();
		EventDelegate.Add (awardPanel.effect2.onFinished, () => {
			awardPanel.effect2.gameObject.SetActive (false);
		}, true);
	}

	/// <summary>
	/// Receives the bound "hasMergyNew" value and passes it to the tip sign as an int.
	/// </summary>
	private void showEquipTip (object value)
	{
		tipSign.show ((int)value, true);
	}

	internal class ItemCpiCompare:IComparer
	{
		/// <summary>
		/// Subtracts x's cpi from y's, which sorts descending. For cpi 500 and 300, Compare returns
		/// 300 - 500 = -200, so 500 comes first.
		/// </summary>
		public int Compare (object x, object y)
		{
			ItemInfo comp1 = (ItemInfo)y;
			ItemInfo comp2 = (ItemInfo)x;
			return comp1.cpi - comp2.cpi;
		}
	}
}
