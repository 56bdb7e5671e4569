using System.Collections;
using UnityEngine;

/// <summary>
/// The daily screen's point tasks: a row a task with its name, progress and points.
/// </summary>
public class DailyActiveScrollView : DynamicScrollView
{
    public GameObject itemObject;

    private Hashtable rows = new Hashtable();

    public GameObject addItem(ActivityData.ActiveList info)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject, itemObject);
        rows[info.id] = item;
        label(item, "nameTxt").text = info.actInfo.name;
        label(item, "pointTxt").text = "+" + info.actInfo.point + "活跃";
        showNum(item, info.num, info.max);
        return item;
    }

    /// <summary>
    /// The task's points were given: its row shows it done.
    /// </summary>
    public void showUpdate(int id)
    {
        GameObject item = (GameObject)rows[id];
        if (item)
        {
            foreach (ActivityData.ActiveList info in Data.activity.activeInfo.getList)
            {
                if (info.id == id)
                {
                    showNum(item, info.max, info.max);
                }
            }
        }
    }

    private void showNum(GameObject item, int num, int max)
    {
        label(item, "numTxt").text = (num >= max ? "[00ff00]" : "[ff0000]") + num + "/" + max + "[-]";
    }

    private UILabel label(GameObject item, string name)
    {
        return item.transform.FindChild(name).GetComponent<UILabel>();
    }
}
