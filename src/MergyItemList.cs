using UnityEngine;

/// <summary>
/// The equipment that can be broken down, one row each.
/// </summary>
public class MergyItemList : DynamicScrollView
{
    public MergyListItem listItem;

    void Awake()
    {
        listItem.gameObject.SetActive(false);
    }

    public GameObject addItem(ItemInfo info, bool canTick)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, listItem.gameObject);
        go.name = info.id;
        go.GetComponent<MergyListItem>().show(info, canTick);
        return go;
    }
}
