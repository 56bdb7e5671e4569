/*
 * Shows a small item icon with a tooltip while it is pressed. show must run before any press,
 * because onPress reads the stored _info to build the quality-colored name and description;
 * releasing the press hides the tooltip.
 */
using UnityEngine;

/// <summary>
/// 大本营菜肴菜单条目
/// </summary>
public class SmallIconItem : BaseMonoBehaviour {
    public UISprite box;
    public UISprite icon;
    public UILabel countTxt;

    private ItemInfo _info;

    public void Awake () {
        UIEventListener.Get(box.gameObject).onPress = onPress;
    }

    void onPress(GameObject go, bool state) {
        if (state) {
            string txt = ItemConstants.getColorNameByQuality(_info) + "\n" + _info.baseInfo.desc;
            UITooltip.Show(txt);
        } else {
            UITooltip.Hide();
        }
    }

    public void show(ItemInfo info) {
        _info = info;
        Res.showItemIcon(icon, info, false);
        // The frame sprite is "smallBox" plus the item's appraise value; for example, 3 gives
        // "smallBox3".
        box.spriteName = "smallBox" + info.baseInfo.appraise;
        countTxt.text = "x" + StringUtil.formatCount(info.num);
    }
}
