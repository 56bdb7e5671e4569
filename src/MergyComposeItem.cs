/// <summary>
/// One forging material: its icon, and the count held against the count needed.
/// </summary>
public class MergyComposeItem : BaseMonoBehaviour
{
    public ItemBox itemBox;
    public UILabel countTxt;

    public void show(ItemInfo info)
    {
        int have = Data.bag.getItemCount(info.sysid);
        itemBox.show(info, false);
        countTxt.text = (have >= info.num ? "[00FF00]" : "[FF0000]") + have + "/" + info.num;
    }
}
