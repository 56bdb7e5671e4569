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
        GameObject oo;
        if (grid)
        {
            oo = NGUITools.AddChild(grid.gameObject, obj);
        }
        else
        {
            oo = NGUITools.AddChild(scroll.gameObject, obj);
        }       
        oo.SetActive(true);
        ServerListItem item = oo.GetComponent<ServerListItem>();
        item.show(info, serverSelect);
        return oo;
    }
}
