/*
 * Wraps a grid and a scroll view and treats the grid's children as the items. When no grid is set,
 * the scroll view's children are used instead.
 */
using UnityEngine;

/// <summary>
/// A scrolled list of items laid out by a grid.
/// </summary>
public class DynamicScrollView : BaseMonoBehaviour
{
    public UIGrid grid;
    public UIScrollView scroll;

    private Transform Items
    {
        get { return grid ? grid.transform : scroll.transform; }
    }

    public void removeItems()
    {
        TransformUtils.removeAllChilds(Items.gameObject, false);
    }

    public void Reposition()
    {
        // Reposition calls the grid directly, so it needs a grid to be set.
        grid.Reposition();
        scroll.ResetPosition();
    }

    public int Length()
    {
        return Items.childCount;
    }

    public GameObject getChild(int index)
    {
        return Items.GetChild(index).gameObject;
    }

    public void removeItemAtFirst()
    {
        GameObject first = getChild(0);
        // Detaching first takes the item out of childCount and the grid layout at once, because
        // Unity's Destroy only takes effect at the end of the frame.
        first.transform.parent = null;
        Object.Destroy(first);
    }

    public void removeItem(GameObject item)
    {
        item.transform.parent = null;
        Object.Destroy(item);
    }
}
