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
    public const int EquipAll = 0;

    public string id;
    public string sysid;
    public int num;
    public int cpi;

    public item_info baseInfo
    {
        get { return (item_info)CacheData.Instance.ItemList[sysid]; }
    }
}
