/*
 * A scroll view of notice items cloned into a table from a template hidden at Start; removeItems
 * clears the table.
 */
using UnityEngine;

public class NoticeScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public UITable table;
   

    public void Start(){
        itemObject.SetActive(false);
    }

    public void OnEnable()
    {

    }

    public GameObject addItem(NoticeInfo info)
    {
        GameObject obj = itemObject;
        GameObject go = NGUITools.AddChild(table.gameObject, obj);
        NoticeScrollItem item = go.GetComponent<NoticeScrollItem>();
        return go;
    }

    /// <summary>
    /// The table is laid out first so the scroll position is reset against the final content size.
    /// </summary>
    public void Reposition()
    {
        table.Reposition();
        scroll.ResetPosition();
    }

    public void removeItems()
    {
        TransformUtils.removeAllChilds(table.gameObject, false);
    }
}
