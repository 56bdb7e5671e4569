/*
 * Shows one daily activity row with its time, its count or required level, and a go button that
 * opens the activity's menu panel. The entry under key 4 also gets round text and its next opening
 * time.
 */
using UnityEngine;

public class DailyActiveItem:BaseMonoBehaviour {
    public GameObject goBtn;            //前往按钮
    public UILabel timeTxt;             //活动时间
    public UILabel countTxt;            //日常活动完成次数
    public UILabel endTxt;              //活动结束
    public UILabel roundTxt;            //当前是第几轮
    public act_active_day nowInfo;      //当前活动具体数据
    public void Awake() {
        UIEventListener.Get(goBtn).onClick = onClick;
    }
    //触发事件（便利按钮）
    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        main.indexPanel.showPanelByMenu(nowInfo.menu);

    }

    public void show(act_active_day info, string count, bool isEnd, int round = 0) {
        nowInfo = info;
        timeTxt.text = info.time_desc;
        if (info.open_level > Data.role.level) {
            countTxt.text = "[ff0000]" + info.open_level + "级开启[-]";
        } else {
            countTxt.text = count;
        }
        endTxt.gameObject.SetActive(isEnd);
        goBtn.gameObject.SetActive(!isEnd);
        // Rows without a round label stop here, so none of the round or time logic below runs for
        // them.
        if (roundTxt == null) {
            return;
        }
        roundTxt.gameObject.SetActive(round != 0);
        roundTxt.text = "(第" + round + "轮)";
        // For this entry, league_war_endorse_time holds comma-separated times. Rounds 0 and 1 show
        // timeList[round], so round 1 shows the second time; round 2 or higher shows the ended
        // text.
        if (info == (act_active_day)Cache.ActActiveDayList[4]) {
            setting_info endInfo = (setting_info)Cache.SettingInfo["league_war_endorse_time"];
            string[] timeList = StringUtil.Split(endInfo.value, ",");
            if (round < 2) {
                endTxt.text = "[FFFF00]下一轮: [00FF00]" + timeList[round] + "[FFFF00]开启";
                endTxt.fontSize = 18;
            } else {
                endTxt.text = "[FF0000]今日已结束";
                endTxt.fontSize = 24;
            }
        }
    }


}
