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

    // equipment
    public Hashtable equipList = new Hashtable();

    /// <summary>
    /// The equipment of one slot type, or all of it for ItemInfo.EquipAll.
    /// </summary>
    public ArrayList getEquipByType(int type)
    {
        ArrayList list = new ArrayList();
        foreach (ItemInfo info in equipList.Values)
        {
            if (type == ItemInfo.EquipAll || info.baseInfo.equip_type == type)
                list.Add(info);
        }
        return list;
    }

    /// <summary>
    /// Takes equipment changes {id: {id, sysid, cpi}}; a value that is not a piece removes it.
    /// </summary>
    public void equipUpdate(JsonData equips)
    {
        foreach (string id in equips.Keys)
        {
            if (equips[id] != null && equips[id].IsObject)
                addEquip(equips[id]);
            else
                equipList.Remove(id);
        }
    }

    public ItemInfo addEquip(JsonData json)
    {
        ItemInfo info = new ItemInfo();
        info.id = json["id"].ToString();
        info.sysid = json["sysid"].ToString();
        info.num = 1;
        info.cpi = (int)json["cpi"];
        equipList[info.id] = info;
        return info;
    }
}
