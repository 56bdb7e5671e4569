using UnityEngine;

/// <summary>
/// One item in a list of rewards: its icon, name and count.
/// </summary>
public class EmailContentItem : BaseMonoBehaviour
{
    public UISprite icon;
    public UILabel nameTxt;
    public UILabel numTxt;

    public void show(ItemInfo info)
    {
        Res.showItemIcon(icon, info, false);
        nameTxt.text = ItemConstants.getColorNameByQuality(info);
        numTxt.text = "x" + StringUtil.formatCount(info.num);
    }
}
