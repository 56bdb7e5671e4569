/*
 * Shows one floor entry with its number, the stone reward and its per-take range, and enables the
 * entry only up to one floor past the highest cleared.
 */
using UnityEngine;

public class FloorItem : BaseMonoBehaviour {
    public UILabel floorTxt;
    public UILabel titleTxt;
    public ItemBox box;
    public dungeon sinfo;

    public void Awake() {

    }

    public void show(dungeon info) {
        sinfo = info;
        ItemInfo stoneInfo = ResInfo.str2item(info.stone_res_1);

        // Expects prams like min-max; the first two parts fill the range text.
        string[] prams = StringUtil.Split(stoneInfo.prams, "-");

        floorTxt.text = "第" + info.id + "层";
        titleTxt.text = ItemConstants.getColorNameByQuality (stoneInfo) + "每次 " + prams[0] + "~" + prams[1];
        box.show(stoneInfo, false);

        UIButton btn = this.gameObject.GetComponent<UIButton>();
        // E.g. maxid 12 enables floors 1 to 13.
        btn.isEnabled = sinfo.id <= Data.mystery.maxid + 1;//玩家当前的未完成最大的id
    }



}
