/*
 * Plays a scripted dialogue before an encounter and then reports the event to the server. show
 * splits the event description into lines, fills the risk text and up to six possible rewards, and
 * starts the avatar panel with showTalk as its callback. Each click on okBtn then calls showTalk
 * for the next line until none remain, when it sends RoleExplore_event and closes. count and
 * _sayInfo hold the dialogue cursor shared by show, showTalk and onClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MonsterAttackPanel : BaseMonoBehaviour {
    public AvatarPanel avatarPanel;
    public UILabel talkTxt;
    public UILabel nameTxt;
    public UILabel btnTxt;

    public UILabel descTxt;
    public UILabel itemDescTxt;
    public HeroBox hero;

    public UIButton okBtn;

    private ArrayList itemList;
    private ArrayList labelList;

    public void Awake() {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        //init
        itemList = new ArrayList();
        labelList = new ArrayList();
        // Expects children bg/smallIcon1 to 6 and bg/itemTxt1 to 6; list index 0 maps to slot 1.
        for (int i = 1; i <= 6; i++) {
            GameObject itembox = transform.FindChild("bg/smallIcon" + i).gameObject;
            itemList.Add(itembox);
            itembox.SetActive(false);

            UILabel label = gameObject.transform.FindChild("bg/itemTxt" + i).gameObject.GetComponent<UILabel>();
            label.text = "";
            labelList.Add(label);
        }
    }

    public void OnEnable() {
        if (Socket != null) {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
        }
    }

    public void OnDisable() {
        if (Socket != null) {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
        }

        // Also cancels any pending Invoke calls on this behaviour when the panel is hidden.
        CancelInvoke();
    }

    private void onInfoBack(JsonData msg) {
    }

    private string[] _sayInfo;
    private int count;
    private main_event _info;

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // With no event set, the button only closes the panel.
        if (_info == null) {
            main.hideMonsterPanel();
            return;
        }
        if (count < _sayInfo.Length) {
            showTalk();
        } else {
            JsonData data = new JsonData();
            // Once the last line is done, the event is sent with the adventure's cross count as
            // its index.
            data["index"] = Data.adventure.getCrossCount();
            Socket.Send(CMD.RoleExplore_event, data);
            main.hideMonsterPanel();
        }
    }

    public void show(main_event info) {
        itemDescTxt.text = "可能获得物品：";
        gameObject.SetActive(true);
        _info = info;
        talkTxt.text = "";
        // With an empty description there are no lines: the notice stays and a click sends the event.
        if (string.IsNullOrEmpty(info.event_des)) {
            talkTxt.text = " 请联系下策划！";
            count = 0;
            _sayInfo = new string[0];
        } else {
            count = 0;
            _sayInfo = StringUtil.Split(info.event_des, "|");
        }

        descTxt.text = "风险评估：" + Cache.getDescByCpi(Data.role.cpi, info.monster_team);
        // The button stays disabled until showTalk first runs through the avatar panel's callback.
        okBtn.isEnabled = false;

        avatarPanel.show(true, info.model_left, info.model, false, showTalk);
        nameTxt.text = "";
        hero.hide();

        showItem(info.award);
    }

    private void showTalk() {
        okBtn.isEnabled = true;
        if (count >= _sayInfo.Length) {
            return;
        }
        // Each call uses up one line; empty lines are skipped by recursion, so a run of empty
        // lines still ends on the next usable line or at the end of the list.
        string _str = _sayInfo[count];
        count++;
        if (string.IsNullOrEmpty(_str)) {
            showTalk();
            return;
        }
        string[] _step = StringUtil.Split(_str, "#");

        // A line with fewer than three parts is logged and passed over, as an empty one is.
        if (_step.Length < 3) {
            print("对白出错error--> " + _str);
            showTalk();
            return;
        }
        // A line is speaker#model#text with an optional fourth part for the button label. The
        // speaker counts as the player when it is role or when its model equals model_left; for
        // example, role#x#Hi with no model_left shows the role name, the master hero's model and
        // quality, and the default button text.
        bool self = (_step[0] == "role");
        bool useLeft = !string.IsNullOrEmpty(_info.model_left);
        if (!self) {
            self = (_info.model_left == _step[1]);
        }

        string name = self ? Data.role.role_name : _step[0];
        // When the event has a left model, the name is always the speaker field, even for the
        // player.
        if (useLeft) {
            name = _step[0];
        }
        string avatar = self ? Data.hero.master.mod + "" : _step[1];
        if (self && useLeft) {
            avatar = _info.model_left;
        }

        string talk = _step[2];
        string btn = _step.Length > 3 ? _step[3] : "确定";
        nameTxt.text = HeroConstants.getHeroName(name, self ? Data.hero.master.quality : 2);
        talkTxt.text = talk;
        hero.show(avatar, self ? Data.hero.master.quality : 2, true);
        btnTxt.text = btn;
        // The speaking side gets the emotion mark and the other side has its mark hidden.
        if (self) {
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatarRight.hideEmotion();
        } else {
            avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatar1.hideEmotion();
        }
    }

    private void showItem(string resStr) {
        List<ItemInfo> resList = ResInfo.str2itemList(resStr);
        for (int i = 0; i < 6; i++) {
            GameObject item = (GameObject) itemList[i];
            UILabel label = (UILabel) labelList[i];
            if (i < resList.Count) {
                item.SetActive(true);
                UISprite frame = item.GetComponent<UISprite>();
                UISprite icon = item.transform.FindChild("icon").gameObject.GetComponent<UISprite>();
                Res.showItemIcon(icon, resList[i]);
                // The frame sprite follows the item's appraise value, and the label shows the
                // colored name and the formatted count.
                frame.spriteName = "smallBox" + resList[i].baseInfo.appraise;
                label.text = ItemConstants.getColorNameByQuality(resList[i]) + " x" + StringUtil.formatCount(resList[i].num);
            } else {
                item.SetActive(false);
                label.text = "";
            }
        }
    }
}
