/*
 * One slot in the hero stone panel. show(pos, Lock) resets the slot, records whether it is locked
 * and, when locked, shows the opening level from Cache.HeroNumList. show(HeroInfo) then fills the
 * slot with a hero, or shows the empty-slot prompt on null. Clicking a filled slot makes the panel
 * clear all selections, then selects this slot and hides its red dot.
 */
using System;
using UnityEngine;

public class HeroStoneItem : BaseMonoBehaviour
{
    public UISprite major;

    public BaseAvatar Avatar;

    public UILabel heroNameTxt;

    public UILabel cpiTxt;

    public GameObject nameBg;

    public GameObject red;

    public UISprite starBox;

    public UISprite star;

    public UILabel starLabel;

    public UILabel skillLabel;

    public GameObject select;

    public GameObject selectSign;

    public HeroInfo info;

    public GameObject con;

    public HeroStonePanel panel;

    public bool isLock;

    public GameObject lockImg;

    public UISprite ring;
    public UISprite classSign;
    public int index;

    public void Awake()
    {
        UIEventListener.Get(con).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (info != null)
        {
            showSelect();
        }
    }

    public void showSelect()
    {
        panel.hideSelect();
        panel.showSelectInfo(info, this);
        select.SetActive(true);
        selectSign.SetActive(true);

        red.SetActive(false);

    }

    public void show(int pos, bool Lock)
    {
        isLock = Lock;
        lockImg.SetActive(isLock);

        major.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        nameBg.SetActive(false);
        starBox.gameObject.SetActive(false);
        skillLabel.gameObject.SetActive(false);
        red.SetActive(false);
        if (isLock)
        {
            // HeroNumList is indexed by pos; a missing entry shows a not-yet-open text instead of
            // a level.
            hero_num heroNum = (hero_num)Cache.HeroNumList[pos];
            if (heroNum != null)
            {
                if (!GlobalTools.isBanshu)
                {
                    heroNameTxt.text = "Lv." + heroNum.level + "级开启";
                }
                else
                {
                    heroNameTxt.text = "" + heroNum.level + "级开启";
                }
            }
            else
            {
                heroNameTxt.text = "尚未开启";
            }
        }



        cpiTxt.text = string.Empty;

        index = pos;
    }

    /// <summary>
    /// Reads isLock from the earlier show(pos, Lock) call, so that call has to come first for the
    /// lock icon to be right.
    /// </summary>
    public void show(HeroInfo hinfo)
    {
        lockImg.SetActive(isLock);

        info = hinfo;

        if (hinfo == null)
        {
            hideHero();
            return;
        }

        // Slots with a positive pos switch to the StoneTable background and the matching selected
        // sprite.
        if (hinfo.pos > 0)
        {
            UISprite sprite = this.GetComponent<UISprite>();
            sprite.spriteName = "StoneTable";
            UISprite selectsprite = select.GetComponent<UISprite>();
            selectsprite.spriteName = "StoneTableclick";
        }

        nameBg.SetActive(true);

        // Upgraded heroes get a suffix: upgrade_level 2 appends "+2" to the name from getHeroName.
        heroNameTxt.text = info.upgrade_level > 0 ? HeroConstants.getHeroName(info.name, info.quality) + "+" + info.upgrade_level : HeroConstants.getHeroName(info.name, info.quality);
        Avatar.gameObject.SetActive(true);
        Avatar.show(hinfo.mod);

        major.spriteName = "type" + info.baseInfo.weapon_type;
        major.gameObject.SetActive(true);
        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = string.Empty + hinfo.cpi;

        checkTip();

        if (!GlobalTools.isBanshu)
        {
            skillLabel.text = "技[ffff00]Lv." + info.skill_level + "[-]";
        }
        else
        {
            skillLabel.text = "技[ffff00]等级." + info.skill_level + "[-]";
        }

        // The skill badge appears only above skill level 1, and the star box only when wake_level
        // is positive.
        skillLabel.gameObject.SetActive(info.skill_level > 1);
        starLabel.text = info.getWakeLevel() + "";
        starBox.gameObject.SetActive(info.wake_level > 0);
        // The ring sprite is one step ahead of the star sprite: star_step 2 gives Ring3 and Star2.
        starBox.spriteName = "Ring" + (info.star_step + 1);
        star.spriteName = "Star" + info.star_step;
        classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);
        ring.gameObject.SetActive(!GlobalTools.isBanshu);

    }

    /// <summary>
    /// Empty slot: clears the selection, hides the lock icon even on a locked slot, and shows the
    /// placement prompt.
    /// </summary>
    private void hideHero()
    {
        hideSelect();
        starBox.gameObject.SetActive(false);
        lockImg.SetActive(false);
        major.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        heroNameTxt.text = "请前往上阵";
        cpiTxt.gameObject.SetActive(false);
        ring.gameObject.SetActive(false);
    }

    public void hideSelect()
    {
        select.SetActive(false);
        selectSign.SetActive(false);
    }
    /// <summary>
    /// Shows the red dot only on unselected slots holding a hero whose pid is in
    /// Data.hero.stoneTipHero; otherwise the dot keeps its current state.
    /// </summary>
    public void checkTip()
    {
        if (!select.gameObject.activeSelf && info != null)
        {
            red.SetActive(Data.hero.stoneTipHero.IndexOf(info.pid) != -1);
        }
    }
}
