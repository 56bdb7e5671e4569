using LitJson;

/// <summary>
/// 装备数据: the last forged equipment, and how many forged pieces are new to the player.
/// </summary>
public class EquipData : BaseData
{
    public int hasMergyNew;
    public ItemInfo getItemInfo;

    /// <summary>
    /// Puts a forged piece {id, sysid, cpi} into the bag and counts it as new.
    /// </summary>
    public void initGetItemInfo(JsonData item)
    {
        getItemInfo = UnitySingleton<DataManager>.Instance.bag.addEquip(item);
        update("hasMergyNew", hasMergyNew + 1);
    }
}
