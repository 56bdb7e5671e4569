using System;
using System.Collections;
using LitJson;

/// <summary>
/// 背包数据: the player's items, a stack by config id, or a single item (a hero card) by its own id.
/// </summary>
public class BagData : BaseData
{
    public Hashtable itemList = new Hashtable();

    public int getItemCount(string sysid)
    {
        int count = 0;
        foreach (ItemInfo info in itemList.Values)
        {
            if (info.sysid == sysid)
                count += info.num;
        }
        return count;
    }

    /// <summary>
    /// The items whose config row is of the given type (ItemInfo.TypeHero: hero cards).
    /// </summary>
    public ArrayList getItemByType(int type)
    {
        ArrayList list = new ArrayList();
        foreach (ItemInfo info in itemList.Values)
        {
            if (info.baseInfo != null && info.baseInfo.type == type)
                list.Add(info);
        }
        list.Sort(new IdCompare());
        return list;
    }

    /// <summary>
    /// Whether the bag holds num of the item, or the materials to craft what is missing
    /// (hero_awake_merge: three of each material a craft, materials crafted in turn).
    /// </summary>
    public bool getItemMergy(string sysid, long num)
    {
        long have = getItemCount(sysid);
        if (have >= num)
            return true;
        hero_awake_merge merge = (hero_awake_merge)CacheData.Instance.HeroAwakeMergeList[sysid];
        if (merge == null)
            return false;
        foreach (ItemInfo material in ResInfo.str2itemList(merge.material_req))
        {
            if (!getItemMergy(material.sysid, material.num * 3 * (num - have)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Takes new counts {sysid: num}, or single items {id: {sysid, num, is_lock}}; a count of 0
    /// removes the entry.
    /// </summary>
    public void itemUpdate(JsonData counts)
    {
        foreach (string sysid in counts.Keys)
        {
            if (counts[sysid].IsObject)
            {
                ItemInfo item = json2info<ItemInfo>(counts[sysid]);
                item.id = sysid;
                if (item.num > 0)
                    itemList[sysid] = item;
                else
                    itemList.Remove(sysid);
                continue;
            }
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

    private class IdCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            return string.CompareOrdinal(((ItemInfo)x).id, ((ItemInfo)y).id);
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
