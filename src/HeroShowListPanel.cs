/*
 * A hero gallery panel with four drop-down filters: quality, new, weapon type and kind. Choosing
 * an entry parses a numeric code from the button name, stores the filter value in one of the now*
 * fields, rebuilds the list and closes every drop-down. getHeroList builds the list from
 * Cache.HeroList, skipping heroes whose server_day is ahead of the role's, then filters by
 * quality, weapon type and kind, and sorts. The new filter only picks the sort order. The panel
 * rebuilds on enable and goes back to the index panel through the return button.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroShowListPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;

    public HeroShowList heroList;

    public GameObject popupList;

    public UILabel countTxt;

    private GameObject black;
    private UILabel heroTypeTxt;
    private UILabel heroNewTxt;
    private UILabel heroMajorTxt;
    private UILabel heroKindTxt;

    /// <summary>
    /// Filter state: 0 means no filter for major, quality and kind, and for nowNew it selects the
    /// default sort.
    /// </summary>
    private int nowMajor = 0;
    private int nowQuality = 0;
    private int nowNew = 0;
    private int nowkind = 0;

    public void Awake()
    {
        UIEventListener.Get(popupList.transform.FindChild("qualityType/selectBtn2").gameObject).onClick = QualityTypeClick;
        UIEventListener.Get(popupList.transform.FindChild("newType/selectBtn2").gameObject).onClick = NewTypeClick;
        UIEventListener.Get(popupList.transform.FindChild("majorType/selectBtn2").gameObject).onClick = MajorTypeClick;
        UIEventListener.Get(popupList.transform.FindChild("kindType/selectBtn2").gameObject).onClick = KindTypeClick;
        black = popupList.transform.FindChild("black").gameObject;
        heroTypeTxt = popupList.transform.FindChild("qualityType/typeName").gameObject.GetComponent<UILabel>();
        heroNewTxt = popupList.transform.FindChild("newType/typeName").gameObject.GetComponent<UILabel>();
        heroMajorTxt = popupList.transform.FindChild("majorType/typeName").gameObject.GetComponent<UILabel>();
        heroKindTxt = popupList.transform.FindChild("kindType/typeName").gameObject.GetComponent<UILabel>();
        // Button names are built so the digits after the 13-character prefix give a distinct code
        // per drop-down: quality 100–105, new 1000–1001, weapon type 10–15, kind 10000–10005.
        // OnPopItemClick switches on exactly these ranges.
        for (int i = 0; i <= 5; i++)
        {
            GameObject popItem = popupList.transform.FindChild("qualityType/Grid/selectListBtn10" + i).gameObject;
            UIEventListener.Get(popItem.gameObject).onClick = OnPopItemClick;
        }
        for (int i = 0; i <= 1; i++)
        {
            GameObject popItem = popupList.transform.FindChild("newType/Grid/selectListBtn100" + i).gameObject;
            UIEventListener.Get(popItem.gameObject).onClick = OnPopItemClick;
        }
        for (int i = 0; i <= 5; i++)
        {
            GameObject popItem = popupList.transform.FindChild("majorType/Grid/selectListBtn1" + i).gameObject;
            UIEventListener.Get(popItem.gameObject).onClick = OnPopItemClick;
        }
        for (int i = 0; i <= 5; i++)
        {
            GameObject popItem = popupList.transform.FindChild("kindType/Grid/selectListBtn1000" + i).gameObject;
            UIEventListener.Get(popItem.gameObject).onClick = OnPopItemClick;
        }

        // The dimming overlay and the return button share one handler, which tells them apart by
        // the clicked object.
        UIEventListener.Get(black).onClick = OnBlackClick;

        UIEventListener.Get(returnBtn).onClick = OnBlackClick;
    }

    void OnBlackClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // A click on the overlay closes all four drop-downs, and any other sender is treated as
        // the return button.
        if (black == go)
        {
            showOrHidePoplist(false, 1);
            showOrHidePoplist(false, 2);
            showOrHidePoplist(false, 3);
            showOrHidePoplist(false, 4);
        }
        else
        {
            main.showIndexPanel();
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the list each time the panel becomes active, only when Socket is set, so filters
    /// chosen earlier still apply.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            show();
        }
    }


    public void OnDisable()
    {

    }

    private void QualityTypeClick(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(true, 1);
    }
    private void NewTypeClick(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(true, 2);
    }
    private void MajorTypeClick(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(true, 3);
    }
    private void KindTypeClick(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(true, 4);
    }
    /// <summary>
    /// Shows or hides one drop-down grid by type (1 quality, 2 new, 3 weapon type, 4 kind) and sets
    /// the overlay to the same state, so closing any grid also hides the overlay.
    /// </summary>
    private void showOrHidePoplist(bool show, int type)
    {
        black.SetActive(show);
        GameObject showGo;
        if (type == 1)
        {
            showGo = popupList.transform.FindChild("qualityType/Grid").gameObject;
            showGo.SetActive(show);
        }
        else if (type == 2)
        {
            showGo = popupList.transform.FindChild("newType/Grid").gameObject;
            showGo.SetActive(show);
        }
        else if (type == 3)
        {
            showGo = popupList.transform.FindChild("majorType/Grid").gameObject;
            showGo.SetActive(show);
        }
        else if (type == 4)
        {
            showGo = popupList.transform.FindChild("kindType/Grid").gameObject;
            showGo.SetActive(show);
        }

    }

    /// <summary>
    /// Parses the code from the button name: "selectListBtn103" gives 103, which sets nowQuality to
    /// 4 and copies the button's txt label into the quality heading.
    /// </summary>
    private void OnPopItemClick(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        string str = button.name.Substring(13);
        int num = Convert.ToInt32(str);
        UILabel label = button.transform.FindChild("txt").GetComponent<UILabel>();
        // Quality codes map in reverse. 101 becomes 6, which getHeroList treats as appraise 6 or
        // above, and 102–105 become exact appraise 5 down to 2. 100 clears the filter.
        switch (num)
        {
            case 10:
                heroMajorTxt.text = label.text;
                nowMajor = 0;
                break;
            case 11:
                heroMajorTxt.text = label.text;
                nowMajor = 1;
                break;
            case 12:
                heroMajorTxt.text = label.text;
                nowMajor = 2;
                break;
            case 13:
                heroMajorTxt.text = label.text;
                nowMajor = 3;
                break;
            case 14:
                heroMajorTxt.text = label.text;
                nowMajor = 4;
                break;
            case 15:
                heroMajorTxt.text = label.text;
                nowMajor = 5;
                break;

            case 100:
                heroTypeTxt.text = label.text;
                nowQuality = 0;
                break;
            case 101:
                heroTypeTxt.text = label.text;
                nowQuality = 6;
                break;
            case 102:
                heroTypeTxt.text = label.text;
                nowQuality = 5;
                break;
            case 103:
                heroTypeTxt.text = label.text;
                nowQuality = 4;
                break;
            case 104:
                heroTypeTxt.text = label.text;
                nowQuality = 3;
                break;
            case 105:
                heroTypeTxt.text = label.text;
                nowQuality = 2;
                break;

            // 1000 turns nowNew on and 1001 turns it off; this only changes which comparer sorts
            // the result.
            case 1000:
                heroNewTxt.text = label.text;
                nowNew = 1;
                break;
            case 1001:
                nowNew = 0;
                heroNewTxt.text = label.text;
                break;
            case 10000:
                nowkind =0;
                heroKindTxt.text = label.text;
                break;
            case 10001:
                nowkind = 1;
                heroKindTxt.text = label.text;
                break;
            case 10002:
                nowkind = 2;
                heroKindTxt.text = label.text;
                break;
            case 10003:
                nowkind = 3;
                heroKindTxt.text = label.text;
                break;
            case 10004:
                nowkind = 4;
                heroKindTxt.text = label.text;
                break;
            case 10005:
                nowkind = 5;
                heroKindTxt.text = label.text;
                break;
                
        }

        // The list is rebuilt before the drop-downs close. A code outside every case leaves the
        // filters unchanged but still triggers the rebuild.
        showList();
        showOrHidePoplist(false, 1);
        showOrHidePoplist(false, 2);
        showOrHidePoplist(false, 3);
        showOrHidePoplist(false, 4);
    }



    public void show()
    {
        showList();
    }

    /// <summary>
    /// Clears existing rows, adds one HeroListHeadItem per filtered hero in sorted order, then
    /// repositions the grid once after all rows are added.
    /// </summary>
    private void showList()
    {
        ArrayList list = getHeroList(nowMajor, nowQuality, nowNew, nowkind);
        int count = list.Count;

        heroList.removeItems();
        for (int i = 0; i < count; i++)
        {
            hero_info info = (hero_info)list[i];

            heroList.addItem(info);
        }
        heroList.Reposition();

    }

    /// <summary>
    /// Walks the hero hash table, whose enumeration order is unspecified, so the final sort alone
    /// decides the order.
    /// </summary>
    private ArrayList getHeroList(int major = 0, int quality = 0, int isNew = 0, int kind = 0)
    {
        ArrayList heroList = new ArrayList();
        Hashtable list = Cache.HeroList;

        foreach (DictionaryEntry heroObj in list)
        {
            hero_info hero = (hero_info)heroObj.Value;

            // Heroes tied to a later server day than the role's are left out before any filter
            // runs.
            if (hero.server_day > Data.role.server_day)
                continue;

            hero_info    temp = hero;
            // temp becomes null as soon as one filter rejects the hero, and later filters check
            // for null and skip.
            if (quality != 0)
            {
                // Quality 6 is a floor rather than an exact match, so any appraise of 6 or more
                // passes.
                if (quality == 6)
                {
                    if (temp.appraise < quality)
                    {
                        temp = null;
                    }
                }
                else
                {
                    if (temp.appraise != quality)
                    {
                        temp = null;
                    }
                }
            }

            if (temp != null && major != 0)
            {
                if (temp.weapon_type != major)
                {
                    temp = null;
                }
            }

            if (temp != null && kind != 0)
            {
                if (temp.kind != kind)
                {
                    temp = null;
                }
            }
            if (temp != null)
            {
                heroList.Add(temp);
            }
        }

        // isNew 0 sorts by appraise, then comprehensive; any other value puts new heroes first.
        if (isNew == 0)
        {
            heroList.Sort(new HeroCompare());
        }
        else
        {

            heroList.Sort(new HeroNewCompare());
        }
        return heroList;
    }


    /// <summary>
    /// Compares y against x, so Sort yields descending order. The key is appraise × 100000 +
    /// comprehensive: appraise 5 with comprehensive 3000 gives 503000, which comes ahead of
    /// appraise 4 with 90000 at 490000.
    /// </summary>
    class HeroCompare : IComparer
    {
        #region IComparer 成员

        public int Compare(object x, object y)
        {
            hero_info hx = (hero_info)y;
            hero_info hy = (hero_info)x;
            int d = hx.appraise * 100000;
            int v = hy.appraise * 100000;
            d += hx.comprehensive;
            v += hy.comprehensive;

            return d - v;
        }
        #endregion
    }


    /// <summary>
    /// Sorts in descending order by is_new × 100000 + appraise × 10000. A new hero with appraise 2
    /// scores 120000 and comes before an old hero with appraise 6 at 60000; ties have no defined
    /// order.
    /// </summary>
    class HeroNewCompare : IComparer
    {
        #region IComparer 成员

        public int Compare(object x, object y)
        {
            hero_info hx = (hero_info)y;
            hero_info hy = (hero_info)x;
            int d = hx.appraise * 10000;
            int v = hy.appraise * 10000;
            d += hx.is_new * 100000;
            v += hy.is_new * 100000;
            return d - v;
        }
        #endregion
    }
}
