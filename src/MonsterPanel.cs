/*
 * Plays a monster encounter as a scripted dialogue. show splits the event description into lines
 * and asks avatarPanel to show the models, passing showTalk so the first line and the button
 * arrive after that. Each click shows the next line until none remain, then sends a Rich_event
 * request and closes. The guide is bound to the button and advanced one step on enable and on
 * disable.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class MonsterPanel : BaseMonoBehaviour {
    public AvatarPanel avatarPanel;
    public UILabel talkTxt;
    public UILabel nameTxt;
    public UILabel btnTxt;
    public UILabel descTxt;//风险评估
    public HeroBox hero;
    public UIButton okBtn;
    /// <summary>
    /// Dialogue lines from event_des split on |; count indexes the next line to show.
    /// </summary>
    private string[] _sayInfo;
    private int count;
    private dungeon_event _info;
    public void Awake() {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    public void OnEnable() {
        if (Socket != null) {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
            main.gameGuide.bind(okBtn.gameObject, new ArrayList { 17013 });

            if (Data.mystery.isGuide) {
                main.gameGuide.showGuide (++Data.mystery.nowGuide);
            }
        }
    }

    public void OnDisable() {
        if (Socket != null) {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
            main.gameGuide.unbind(okBtn.gameObject);
            if (Data.mystery.isGuide) {
                main.gameGuide.showGuide (++Data.mystery.nowGuide);
            }
        }
        CancelInvoke();
    }

    void onInfoBack(JsonData msg) {
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (_info == null) {
            gameObject.SetActive(false);
            return;
        }
        // While lines remain, a click advances the dialogue instead of sending the request.
        if (count < _sayInfo.Length) {
            showTalk();
            return;
        }


        JsonData data = new JsonData();
        data["params"] = 0;
        Socket.Send(CMD.Rich_event, data);
        gameObject.SetActive(false);
    }

    public void show(dungeon_event info) {
        gameObject.SetActive(true);
        _info = info;
        talkTxt.text = string.Empty;
        if (string.IsNullOrEmpty(info.event_des)) {
            talkTxt.text = " 请联系下策划！";
            count = 0;
            // An empty script has no lines, so the first click sends the request at once.
            _sayInfo = new string[0];
        } else {
            count = 0;
            _sayInfo = StringUtil.Split(info.event_des, "|");
        }
        descTxt.text = "风险评估：" + Cache.getDescByCpi (Data.role.cpi, info.monster_team);
        // Enabled again by showTalk once avatarPanel finishes.
        okBtn.isEnabled = false;
        avatarPanel.show(true, info.model_left, info.model, false, showTalk);
        //clear
        nameTxt.text = string.Empty;
        hero.hide();

    }

    void showTalk() {
        okBtn.isEnabled = true;
        if (count >= _sayInfo.Length) {
            return;
        }
        string temp = _sayInfo[count];
        count ++;
        // Blank entries, e.g. from a trailing |, are skipped by recursing to the next line.
        if (string.IsNullOrEmpty(temp)) {
            showTalk();
            return;
        }
        // Each line is speaker#model#text with an optional fourth part for the button label.
        string[] analysis = StringUtil.Split(temp, "#");
        bool isMe = analysis[0] == "role";
        bool leftHasModel = !string.IsNullOrEmpty(_info.model_left);
        if (!isMe) {
            isMe = _info.model_left == analysis[1];
        }
        string name = isMe?Data.role.role_name:analysis[0];
        // With a left model, the written name and the left model are used for the player side.
        // Without one, role#x#Hi shows the player's name and master model.
        if (leftHasModel) {
            name = analysis[0];
        }
        string model = isMe?Data.hero.master.mod + string.Empty:analysis[1];
        if (isMe && leftHasModel) {
            model = _info.model_left;
        }

        string say = analysis[2];
        string buttonStr = analysis.Length > 3 ? analysis[3] : "确定";
        // The player side uses the master hero's quality and others use quality 2; the emotion
        // marker goes on the speaking side.
        nameTxt.text = HeroConstants.getHeroName(name, isMe ? Data.hero.master.quality : 2);
        talkTxt.text = say;
        hero.show(model, isMe?Data.hero.master.quality:2, true);
        btnTxt.text = buttonStr;
        if (isMe) {
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatarRight.hideEmotion();
        } else {
            avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatar1.hideEmotion();
        }
    }



}
