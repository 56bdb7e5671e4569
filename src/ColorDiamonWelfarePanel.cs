/*
 * Drives the cumulative-login reward panel. Enabling it registers socket handlers and requests
 * state; the info reply stores the data and calls show. show picks the VIP card label, rebuilds
 * one list item per configured day, and orders the items by renaming them. A reward reply only
 * re-sorts, because each item already updated its own buttons when it was clicked. The close and
 * recharge buttons leave the panel through main.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class ColorDiamonWelfarePanel : BaseMonoBehaviour {

    public ColorDiamondScrollView list;
    public UIButton closeBtn;
    public UIButton goToRechargeBtn;
    public UILabel timeTxt;
    public UILabel cardTxt;
    public UILabel daysTxt;
	public UISprite cardSp;
    private bool canGetMonth;

    public void Awake() {
        UIEventListener.Get(closeBtn.gameObject).onClick = onClick;
        UIEventListener.Get(goToRechargeBtn.gameObject).onClick = onClick;
    }

    public void OnEnable() {
        // Callbacks are registered only when a socket exists, and OnDisable removes them likewise.
        if (Socket) {
            Socket.addCallBack(CMD.ActManyGold_getinfo, onInfo);
            Socket.addCallBack(CMD.ActManyGold_reward, onReward);
            Socket.Send(CMD.ActManyGold_getinfo, null);
        }
    }

    public void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.ActManyGold_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActManyGold_reward, onReward);
        }
        // Disabling also hides the tipNum marker on the index panel's giftBtn1.
        main.indexPanel.giftBtn1.transform.Find("tipNum").gameObject.SetActive(false);
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == closeBtn.gameObject) {
            main.hideColorDiamond();
            main.showIndexPanel();
        } else if (go == goToRechargeBtn.gameObject) {
            main.hideColorDiamond();
            main.showRechargePanel();
        }
    }

    private void onInfo(JsonData msg) {   //actManyGold  活动
        Data.activity.initActManyGold(msg["data"]);
       
        show();
    }

    private void onReward(JsonData msg) {
        ArrangeShow();
    }


    public void show() {
        // Month rewards are claimable once vip reaches the integer value of the
        // so_many_gold_special setting; Convert throws if that value is not an integer.
        setting_info info = (setting_info)Cache.SettingInfo["so_many_gold_special"];
        if (Data.activity.actManyGoldInfo.vip >= Convert.ToInt32(info.value)) {
            canGetMonth = true;
        } else {
            canGetMonth = false;
        }

        timeTxt.text = "永久";
		// vip 0 shows the text label, and 1 to 3 show sprites kword1 to kword3. The default case
		// reuses kword3 for vip above 3, while a negative vip leaves both as they were.
		if (Data.activity.actManyGoldInfo.vip == 0) {
			cardSp.gameObject.SetActive (false);
			cardTxt.gameObject.SetActive (true);
		}

		switch (Data.activity.actManyGoldInfo.vip) {
		case 1:
			cardTxt.gameObject.SetActive (false);
			cardSp.gameObject.SetActive (true);
			cardSp.spriteName = "kword1";

			break;
		
		case 2:
			cardTxt.gameObject.SetActive (false);
			cardSp.gameObject.SetActive (true);
			cardSp.spriteName = "kword2";
			break;

		case 3:
			cardTxt.gameObject.SetActive (false);
			cardSp.gameObject.SetActive (true);
			cardSp.spriteName = "kword3";
			break;

		default:
			if (Data.activity.actManyGoldInfo.vip >= 3) {
				cardTxt.gameObject.SetActive (false);
				cardSp.gameObject.SetActive (true);
				cardSp.spriteName = "kword3";
			}
            break;
        }




        list.removeItems();
        // SoManyGoldList is read by keys 1 to Count. A day's claim string comes from the list
        // entry whose key equals that day, or "0" when there is none. A day is reachable once it
        // is at most the number of logged days.
        for (int i = 1; i <= Cache.SoManyGoldList.Count; i++) {
            so_many_gold cardInfo = (so_many_gold)Cache.SoManyGoldList[i];
            string str = "0";
            foreach (DictionaryEntry element in Data.activity.actManyGoldInfo.list) {
                if (Convert.ToInt32(element.Key) == cardInfo.day) {
                    str = element.Value.ToString();
                    break;
                }
            }
            bool canShow = cardInfo.day <= Data.activity.actManyGoldInfo.days;
            list.addItem(cardInfo, str, canShow, canGetMonth);
        }

        ArrangeShow();

        daysTxt.text = "累计登录第[00FF00]" + Data.activity.actManyGoldInfo.days + "[FFFFFF]天";
    }

    public void ArrangeShow() {
        // Claimable items keep the 1000+day name from their show call. The rest get 2000+day for
        // today, 3000+day for days not reached, and 4100-day for past days. Example: with 3 logged
        // days, a fully claimed day 1 becomes 4099. By name, claimable items come first, then
        // today, then future days, then past days with later days first.
        for (int i = list.grid.transform.childCount - 1; i >= 0; i--) {
            ColorDiamondWelfareItem colorItem = list.grid.transform.GetChild(i).GetComponent<ColorDiamondWelfareItem>();

            if (colorItem.canGet == false) {
                if (colorItem._info.day == Data.activity.actManyGoldInfo.days) {
                    colorItem.gameObject.name = (2000 + colorItem._info.day).ToString();
                } else {
                    if (colorItem._canShow == false) {
                        colorItem.gameObject.name = (3000 + colorItem._info.day).ToString();
                    } else {
                        colorItem.gameObject.name = (4100 - colorItem._info.day).ToString();
                    }
                }

            }


        }
        list.Reposition();
    }



}
