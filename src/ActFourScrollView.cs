/*
 * Fills the four-chapter activity list. Each addItem overload creates a copy of the itemObject
 * prefab under grid, or under scroll when there is no grid. It then calls the matching
 * ActFourItem.show overload, which sets the row's mode and content, and returns the new object.
 * ActFourPanel clears the list before adding and repositions it afterward.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 四章活动列表
/// </summary>
public class ActFourScrollView : DynamicScrollView {
    public GameObject itemObject;

    public GameObject addItem(ActivityData.ActPayMoreInfo info) {
        GameObject tempObj;
        GameObject item = itemObject;
        // grid and scroll come from DynamicScrollView; Unity's object-to-bool check prefers grid
        // whenever it is assigned and alive.
        if (grid) {
            tempObj = NGUITools.AddChild(grid.gameObject, item);
        } else {
            tempObj = NGUITools.AddChild(scroll.gameObject, item);
        }
        ActFourItem actFourItem = tempObj.GetComponent<ActFourItem>();
        actFourItem.show(info);
        return tempObj;
    }

    public GameObject addItem(ActivityData.ActPayOnceInfo info) {
        GameObject tempObj;
        GameObject item = itemObject;
        if (grid) {
            tempObj = NGUITools.AddChild(grid.gameObject, item);
        } else {
            tempObj = NGUITools.AddChild(scroll.gameObject, item);
        }
        ActFourItem actFourItem = tempObj.GetComponent<ActFourItem>();
        actFourItem.show(info);
        return tempObj;
    }

    public GameObject addItem(ActivityData.ActMallInfo info) {
        GameObject tempObj;
        GameObject item = itemObject;
        if (grid) {
            tempObj = NGUITools.AddChild(grid.gameObject, item);
        } else {
            tempObj = NGUITools.AddChild(scroll.gameObject, item);
        }
        ActFourItem actFourItem = tempObj.GetComponent<ActFourItem>();
        actFourItem.show(info);
        return tempObj;
    }

    public GameObject addItem(ActivityData.ActHeroBankInfo info) {
        GameObject tempObj;
        GameObject item = itemObject;
        if (grid) {
            tempObj = NGUITools.AddChild(grid.gameObject, item);
        } else {
            tempObj = NGUITools.AddChild(scroll.gameObject, item);
        }
        ActFourItem actFourItem = tempObj.GetComponent<ActFourItem>();
        actFourItem.show(info);
        return tempObj;
    }
}
