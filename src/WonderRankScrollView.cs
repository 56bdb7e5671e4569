using UnityEngine;

/// <summary>
/// The ranking activity's chests: a row a rank range with its rewards; the range that holds the
/// player's rank is marked.
/// </summary>
public class WonderRankScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(ActivityData.ActBoxInfo box, ActivityData.RankInfo info)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject, itemObject);
        item.name = "box" + box.id;
        item.transform.FindChild("rankTxt").GetComponent<UILabel>().text = box.min == box.max
            ? string.Format("第{0}名", box.min) : string.Format("第{0}-{1}名", box.min, box.max);
        GameObject icons = item.transform.FindChild("icons").gameObject;
        foreach (ItemInfo res in ResInfo.str2itemList(box.res))
        {
            ItemBox icon = NGUITools.AddChild(icons).AddComponent<ItemBox>();
            icon.name = "icon" + icons.transform.childCount;
            icon.show(res, true);
        }
        icons.GetComponent<UIGrid>().Reposition();
        item.transform.FindChild("mySign").gameObject.SetActive(info.rank >= box.min && info.rank <= box.max);
        return item;
    }
}
