/*
 * A server list that hides its template row in Awake and clones it for each server. Each clone
 * goes into the grid when one is assigned, otherwise under the scroll view, and is filled by
 * ServerListItem.show.
 */
using UnityEngine;

public class ServerList : DynamicScrollView
{
    public UIDragScrollView serverItem;

    void Awake()
    {
        serverItem.gameObject.SetActive(false);
    }

    public GameObject addItem(ServerInfo info, ServerSelectPanel serverSelect)
    {
        GameObject obj = serverItem.gameObject;
        GameObject go;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, obj);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, obj);
        }       
        go.SetActive(true);
        ServerListItem item = go.GetComponent<ServerListItem>();
        item.show(info, serverSelect);
        return go;
    }
}
