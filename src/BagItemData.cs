/// <summary>
/// A bag row's data in a looping list: the item it shows.
/// </summary>
public class BagItemData : LoopItemData
{
    public ItemInfo info;
}
