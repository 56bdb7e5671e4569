/*
 * Fills one skill row: icon, frame sprite named after info.appraise, name with level prefix, and
 * description from info.skillDesc(skillLevel, atk). A locked skill gets a grey name with an
 * inactive suffix and shows lockImg instead of openImg.
 */
using UnityEngine;

public class CardSkillItem : BaseMonoBehaviour {

    public UISprite skillIcon;
    public UISprite box;
    public UILabel skillTxt;
    public UILabel skillDescTxt;
    public GameObject lockImg;
    public GameObject openImg;

    public void show(Skill_info info, bool isLock, int skillLevel, int atk)
    {
        Res.showSkillIcon(skillIcon, info.icon + string.Empty, true);
        box.spriteName = string.Empty + info.appraise;
        string levelPrefix = "Lv.";
        // When isBanshu is set, the Chinese level prefix replaces "Lv.".
        if (GlobalTools.isBanshu)
        {
            levelPrefix = "等级.";
        }
        if (isLock == false)
        {
            skillTxt.text = "[f5d174]" + info.name + " " + levelPrefix + skillLevel + "[-]";
            skillDescTxt.text = "[e5e5e5]" + info.skillDesc(skillLevel, atk)+ "[-]";
        }
        else
        {
            skillTxt.text = "[b1ab9b]" + info.name + " " + levelPrefix + skillLevel + "[-] (未激活)";
            skillDescTxt.text = "[e5e5e5]" + info.skillDesc(skillLevel, atk) + "[-]";
        }
        lockImg.SetActive(isLock);
        openImg.SetActive(!isLock);
    }
}
