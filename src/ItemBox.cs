using UnityEngine;

/// <summary>
/// An item's icon in its quality frame, with its name and count.
/// </summary>
public class ItemBox : BaseMonoBehaviour
{
    public UISprite icon;
    public UISprite frame;
    public UILabel nameTxt;
    public UILabel countTxt;
    public ItemInfo itemInfo;

    public void show(ItemInfo info, bool showNum = true)
    {
        itemInfo = info;
        gameObject.SetActive(true);
        item_info baseInfo = info.baseInfo;
        icon.spriteName = info.sysid;
        frame.spriteName = ItemConstants.getBoxNameByQuality(baseInfo == null ? 0 : baseInfo.appraise);
        nameTxt.text = baseInfo == null ? info.sysid : ItemConstants.getColorNameByQuality(baseInfo);
        // Written whether shown or not: LimitWelfareItem copies it to its own label.
        countTxt.text = "x" + StringUtil.formatCount(info.num);
        countTxt.gameObject.SetActive(showNum);
    }
}
