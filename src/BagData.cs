using System;
using System.Collections;
using LitJson;

/// <summary>
/// 背包数据: the player's items by config id.
/// </summary>
public class BagData : BaseData
{
    public Hashtable itemList = new Hashtable();

    public int getItemCount(string sysid)
    {
        ItemInfo info = (ItemInfo)itemList[sysid];
        return info == null ? 0 : info.num;
    }

    /// <summary>
    /// Takes new counts {sysid: num}; a count of 0 removes the item.
    /// </summary>
    public void itemUpdate(JsonData counts)
    {
        foreach (string sysid in counts.Keys)
        {
            int num = Convert.ToInt32(counts[sysid].ToString());
            if (num <= 0)
            {
                itemList.Remove(sysid);
                continue;
            }
            ItemInfo info = (ItemInfo)itemList[sysid] ?? new ItemInfo();
            info.sysid = sysid;
            info.num = num;
            itemList[sysid] = info;
        }
    }
}
