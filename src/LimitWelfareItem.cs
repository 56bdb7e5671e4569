/*
 * Shows one reward row of the limited-time offer. show(type) picks the reward source, the label
 * sprite and the button or claimed-text state: type 1 uses the week card bonus, type 2 the first
 * VIP special offer and type 3 the first-pay reward. It then rebuilds up to five icons in the grid
 * from the item template. A click acts on the stored type: type 1 claims by socket and swaps in
 * the claimed text, type 2 opens recharge, and type 3 opens the activity panel on btn6 and clears
 * firstTip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LimitWelfareItem : BaseMonoBehaviour
{
	public GameObject getBtn;
	public GameObject getTxt;
	public UILabel yellowCountTxt;
	public ItemBox item;
	public UISprite labelSp;
	public UIGrid grid;
	
	setting_info act_first_pay_reward;
	int itemType;
	public void Awake() {
		UIEventListener.Get(getBtn).onClick = onClick;
	}
	
	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if(go == this.getBtn) {
			switch(itemType) {
			case 1:
				Socket.Send (CMD.ActTimeLimit_reward);
				this.getBtn.SetActive(false);
				this.getTxt.SetActive(true);
				break;
			case 2:
				main.hideLimitwelfare ();
				main.showRechargePanel ();
				break;
			case 3:
				main.hideLimitwelfare();
				main.showActivityPanel(false);
				main.activityPanel.btn6.GetComponent<UIToggle>().value = true;
				Data.activity.firstTip = 0;
				break;
			default:
				break;
			}
			
		}
	}
	public void show(int type) {
		this.itemType = type;
		act_week_card_bonus bonusInfo = (act_week_card_bonus)Cache.ActWeekCardBonusList [1];
		this.act_first_pay_reward = (setting_info)Cache.SettingInfo ["act_first_pay_reward"];
		vip vipInfo = (vip)Cache.VipList [1];

		List<ItemInfo> list = new List<ItemInfo> ();
		switch(type) {
		case 1:
			list = ResInfo.str2itemList(bonusInfo.reward);
			this.labelSp.spriteName = "welfare11";
			this.getBtn.SetActive(Data.activity.actTimeLimit.done == 0);
			this.getTxt.SetActive(Data.activity.actTimeLimit.done == 1);
			break;
		case 2:
			list = ResInfo.str2itemList(vipInfo.special_offer);
			this.labelSp.spriteName = "welfare33";
			this.getBtn.SetActive(Data.activity.actTimeLimit.gift == 0);
			this.getTxt.SetActive(Data.activity.actTimeLimit.gift == 1);
			break;
		case 3:
			list = ResInfo.str2itemList(this.act_first_pay_reward.value);
			this.labelSp.spriteName = "welfare22";
			// Only a firstpay value of 2 counts as claimed; any other value shows the button.
			this.getBtn.SetActive(Data.activity.actTimeLimit.firstpay != 2);
			this.getTxt.SetActive(Data.activity.actTimeLimit.firstpay == 2);
			break;
		default:
			break;
		}

		// The old icons leave the grid at once, so a second show lays out only the new ones.
		TransformUtils.removeAllChilds(this.grid.gameObject);

		// No more than five icons are shown, and only type 1 passes false as the second argument
		// to ItemBox.show.
		for(int i = 0; i < Mathf.Min(5,list.Count); i++) {
			GameObject go = NGUITools.AddChild(this.grid.gameObject, this.item.gameObject);
			go.SetActive(true);
			ItemBox box = go.GetComponent<ItemBox>();
			box.show(list[i],type != 1);
			box.icon.transform.localScale = new Vector3(0.65f, 0.65f,0); 
			// The label ends up with the last icon's count text and is visible only for type 1.
			yellowCountTxt.text = box.countTxt.text;
		}
		this.grid.transform.GetChild(0).localPosition = Vector3.zero;
		this.grid.Reposition();

		this.yellowCountTxt.gameObject.SetActive (type == 1);

		// card 0, the state in which LimitWelfarePanel shows its buy button, hides both the claim
		// button and the claimed text for every type.
		if (Data.activity.actTimeLimit.card == 0) {
			this.getBtn.SetActive(false);
			this.getTxt.SetActive(false);
		}
	}
}
