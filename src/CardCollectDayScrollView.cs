/*
 * Instantiates one reward row from itemObject under the grid, or under the scroll view when there
 * is no grid, and fills it with CardCollectDayItem.show.
 */
using UnityEngine;

public class CardCollectDayScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(int id, int state, int cardId)
    {
        GameObject item = itemObject;
        GameObject obj = (!grid) ? NGUITools.AddChild(scroll.gameObject, item) : NGUITools.AddChild(grid.gameObject, item);
        CardCollectDayItem component = obj.GetComponent<CardCollectDayItem>();
        component.show(id, state, cardId);
        return obj;
    }
}
