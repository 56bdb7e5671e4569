/*
 * Instantiates one event entry from itemObject under the grid, or under the scroll view when there
 * is no grid, and fills it with CardCollectItem.show.
 */
using UnityEngine;

public class CardCollectScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(ActivityData.CardCollectListInfo info)
    {
        GameObject item = itemObject;
        GameObject obj = (!grid) ? NGUITools.AddChild(scroll.gameObject, item) : NGUITools.AddChild(grid.gameObject, item);
        CardCollectItem component = obj.GetComponent<CardCollectItem>();
        component.show(info);
        return obj;
    }
}
