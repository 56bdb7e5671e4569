/*
 * Draws one formation slot in one of three states: locked with its unlock level, empty with a drag
 * hint, or holding a hero with name, avatar, level and stars. Clicking an occupied slot opens the
 * card panel. When a hero is shown, the slot can select itself in its NewFormationPanel, which
 * clears the other selections and shows the hero's details.
 */
using UnityEngine;

public class HeroInfoItem : BaseMonoBehaviour
{
    public GameObject lockImg;
    public UISprite major;
    public BaseAvatar Avatar;
    public UILabel heroNameTxt;
    public UILabel cpiTxt;
    public GameObject nameBg;
    public TipSign tip;
    public UILabel levelLabel;
    public UISprite starBox;
    public UISprite star;
    public UISprite ring;
    public UISprite classSign;
    public UILabel starLabel;
    public GameObject select;
    public GameObject selectSign;

    public HeroInfo info;
    /// <summary>
    /// Slot position, set by show(pos, Lock) and sent as pos when a hero is dropped here.
    /// </summary>
    public int index;
    /// <summary>
    /// HeroHeadDrag reads this to refuse drops on a locked slot.
    /// </summary>
    public bool isLock = false;

    public GameObject con;

    public NewFormationPanel formation;


    public void Awake()
    {
        UIEventListener.Get(con).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        if (info != null)
        {
            main.showCardPanel(info);
        }
    }


    void showSelect()
    {
        // Does nothing without a formation panel. Other slots are cleared before this one is
        // marked, so only one highlight remains.
        if (formation != null)
        {
            formation.hideSelect();
            formation.showSelectInfo(info);
            select.SetActive(true);
            selectSign.SetActive(true);
        }
    }



    /// <summary>
    /// Resets the slot and records its position. A locked slot shows the level from
    /// HeroNumList[pos] that unlocks it, without the "Lv." prefix when GlobalTools.isBanshu is set,
    /// or a fixed text if no row exists.
    /// </summary>
    public void show(int pos, bool Lock)
    {
        isLock = Lock;
        lockImg.SetActive(isLock);
        major.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        nameBg.SetActive(false);
        ring.gameObject.SetActive(false);
        levelLabel.gameObject.SetActive(false);
        starBox.gameObject.SetActive(false);
        if (isLock)
        {
            hero_num hnInfo = (hero_num)Cache.HeroNumList[pos];
            if (hnInfo != null)
            {
                if (!GlobalTools.isBanshu)
                {
                    heroNameTxt.text = "Lv." + hnInfo.level + "级开启";
                }
                else
                {
                    heroNameTxt.text = hnInfo.level + "级开启";
                }
            }
            else
            {
                heroNameTxt.text = "尚未开启";
            }
            tip.hide();
        }
        cpiTxt.text = string.Empty;
        index = pos;
    }

    public void show(HeroInfo hinfo, bool first = false)
    {
        // A null hero returns the slot to its empty look, with the drag hint and its tip.
        if (hinfo == null)
        {
            info = null;
            hideHero();
            return;
        }
        if (tip)
        {
            tip.hide();
        }
        info = hinfo;
        nameBg.SetActive(true);
        // The upgrade level follows the name, as "+3" for upgrade_level 3.
        heroNameTxt.text = info.upgrade_level > 0 ? HeroConstants.getHeroName(info.name, info.quality) + "+" + info.upgrade_level : HeroConstants.getHeroName(info.name, info.quality);
        Avatar.gameObject.SetActive(true);
        Avatar.show(hinfo.mod);
        major.spriteName = "type" + info.baseInfo.weapon_type;
        major.gameObject.SetActive(true);
        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = string.Empty + hinfo.cpi;

        starLabel.text = info.getWakeLevel() + "";
        starBox.gameObject.SetActive(info.wake_level > 0);

        starBox.spriteName = "Ring" + (info.star_step + 1);
        star.spriteName = "Star" + info.star_step;

        classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);

        ring.gameObject.SetActive(!GlobalTools.isBanshu);

        showLevel();
        // With first false, as after a drop, the slot always selects itself and, in slot 0, turns
        // on its drag scroll view; with first true, only slot 1 selects itself, so the initial
        // fill picks one slot.
        if (!first)
        {
            //从侧面点出来
            showSelect();
            if (index != 0)
                return;
            UIDragScrollView obj = con.GetComponent<UIDragScrollView>();
            if (obj)
            {
                obj.enabled = true;
            }
        }
        else if (index == 1)
        {
            showSelect();
        }
    }
    void hideHero()
    {
        hideSelect();
        starBox.gameObject.SetActive(false);
        lockImg.SetActive(false);
        major.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        nameBg.SetActive(false);
        heroNameTxt.text = "拖动勇者上阵";
        cpiTxt.gameObject.SetActive(false);
        ring.gameObject.SetActive(false);
        levelLabel.gameObject.SetActive(false);
        tip.show(1, true);
    }

    public void hideSelect()
    {
        select.SetActive(false);
        selectSign.SetActive(false);
    }


    public void showCpi(HeroInfo minfo)
    {
        if (minfo == null)
        {
            return;
        }
        // Updates only while the label is active, that is, while a hero is shown.
        if (cpiTxt.gameObject.activeSelf)
        {
            cpiTxt.text = string.Empty + minfo.cpi;
        }
    }

    public void showLevel()
    {

        levelLabel.gameObject.SetActive(true);
        levelLabel.text = info.level + "";
        // When GlobalTools.isBanshu is set, the text gets a prefix and the label's child objects
        // are removed.
        if (GlobalTools.isBanshu)
        {
            string str = "等级.";
            levelLabel.text = str + info.level;
            TransformUtils.removeAllChilds(levelLabel.gameObject, false);
        }
    }
}
