/*
 * Plays a dialogue one entry per button click. show splits its text at "|" into entries of the
 * form speaker#icon#text, with an optional fourth #button part, and hands showTalk to
 * avatarPanel.show; each showTalk call shows the next entry and enables the button. After the last
 * entry, the next click runs the callback once and asks main to hide the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class TalkPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;//图片角色
    public UILabel talkTxt;//聊天内容
    public UIButton okBtn;//聊天
    public GameObject black;
    public HeroBox hero;
    public UILabel nameTxt;//头像名
    public UILabel btnTxt;//按钮文字

    private string[] _info;
    private int count;
    private Action callback;

    public void Awake()
    {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        okBtn.gameObject.SetActive(false);
        talkTxt.supportEncoding = true;

        UIEventListener.Get(black).onClick = onClick;
    }

    public void OnDisable()
    {
        // While a guide runs, disabling and enabling the panel each move the guide on by one step.
        if (Data.mystery.isGuide)
        {
            main.gameGuide.unbind(okBtn.gameObject);
            main.gameGuide.showGuide(++Data.mystery.nowGuide);
        }
    }

    public void OnEnable()
    {
        if (Data.mystery.isGuide)
        {
            ArrayList ids = new ArrayList() { 17007 };
            main.gameGuide.bind(okBtn.gameObject, ids, Vector2.zero, GuideManager.Dir.UP, true);
            main.gameGuide.showGuide(++Data.mystery.nowGuide);
        }
    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (okBtn.gameObject == go)
        {
            // count is the index of the next entry. The callback is cleared after use, so a later
            // click can't run it twice.
            if (count < _info.Length)
            {
                showTalk();
            }
            else
            {
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
                main.hideTalkPanel();
            }
        }
    }

    private void changeSpeed()
    {

    }

    public void show(string showStr, string modelLeft, string model, Action back)
    {
        callback = back;
        gameObject.SetActive(true);
        _info = StringUtil.Split(showStr, "|");
        okBtn.gameObject.SetActive(true);
        count = 0;
        okBtn.isEnabled = false;
        avatarPanel.show(true, modelLeft, model, false, showTalk);
        talkTxt.text = string.Empty;
        nameTxt.text = string.Empty;
        hero.hide();
    }

    private void showTalk()
    {
        okBtn.isEnabled = true;
        if (count >= _info.Length)
        {
            return;
        }
        string str = _info[count];
        count++;

        // Empty entries, such as the middle one of "a||b", are skipped by recursion. When only
        // empty entries remain, the count check above ends the recursion.
        if (string.IsNullOrEmpty(str)) { showTalk(); return; }
        string[] strs = StringUtil.Split(str, "#");
        // For the speaker "role", the name, model and quality come from the player and the master
        // hero, and strs[1] is ignored. Other speakers get quality 2. Without a fourth part the
        // button reads "确定".
        bool isRole = strs[0] == "role";
        string name = isRole ? Data.role.role_name : strs[0];
        string icon = isRole ? Data.hero.master.mod + string.Empty : strs[1];
        string talkStr = strs[2];
        string btn = strs.Length > 3 ? strs[3] : "确定";
        nameTxt.text = HeroConstants.getHeroName(name, isRole ? Data.hero.master.quality : 2);
        talkTxt.text = talkStr;
        hero.show(icon, isRole ? Data.hero.master.quality : 2, true);
        btnTxt.text = btn;
        if (isRole)
        {
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatarRight.hideEmotion();
        }
        else
        {
            avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatar1.hideEmotion();
        }
    }
}
