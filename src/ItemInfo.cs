/*
 * Holds a held item's config row id and count, and looks up its config row in the cache on each
 * read. It also turns effect strings into prop totals: parseProp splits "prop:value;prop:value"
 * into pairs, and getProps then sums those pairs by prop name.
 */
using System;
using System.Collections;

/// <summary>
/// An item the player holds: its config row id and count.
/// </summary>
public class ItemInfo
{
    public const int EquipMainhand = 1;
    public const int EquipOffhand = 2;
    public const int EquipChest = 3;
    public const int EquipLegs = 4;
    public const int EquipBelt = 5;
    public const int EquipBoots = 6;
    public const int EquipRing = 7;
    public const int EquipAmulet = 8;
    public const int EquipHelm = 9;
    public const int EquipGlove = 10;
    public const int TypeHero = 4;
    public const int EquipAll = 0;

    public string id;
    public string sysid;
    public int num;
    public string prams;
    public int is_lock;
    public int cpi;

    public item_info baseInfo
    {
        // The lookup runs on every read and is not stored, so it always follows the current sysid.
        get { return (item_info)CacheData.Instance.ItemList[sysid]; }
    }

    public static ItemInfo createItemInfoByBaseId(string sysid, long num)
    {
        ItemInfo info = new ItemInfo();
        info.sysid = sysid;
        // The long count is cast to int.
        info.num = (int)num;
        return info;
    }

    /// <summary>
    /// The [prop, value] pairs of an effect string "prop:value;prop:value".
    /// </summary>
    public static ArrayList parseProp(string effect)
    {
        ArrayList props = new ArrayList();
        foreach (string entry in StringUtil.Split(effect ?? string.Empty, ";"))
        {
            // Empty entries are skipped, so a null or empty effect gives an empty list.
            if (entry.Length > 0)
                props.Add(StringUtil.Split(entry, ":"));
        }
        return props;
    }

    /// <summary>
    /// Each prop's total value over the pairs.
    /// </summary>
    public static Hashtable getProps(ArrayList props)
    {
        Hashtable table = new Hashtable();
        foreach (string[] prop in props)
        {
            // Example: the pairs ["atk","5"] and ["atk","3"] give atk = 8. A prop not yet in the
            // table reads null and starts at 0.
            table[prop[0]] = (table[prop[0]] == null ? 0 : (int)table[prop[0]]) + Convert.ToInt32(prop[1]);
        }
        return table;
    }
}
