/*
 * One exchange row. show draws the item from info.res and a cost line, and the button sends this
 * exchange's id. The held count is green when it covers req.num and red otherwise, so 3 held
 * against 5 shows a red "3/5".
 */
using LitJson;
using UnityEngine;

/// <summary>
/// One dragon stone exchange: the stone it gives, and the held count against the cost.
/// </summary>
public class MergyStoneGuideItem : BaseMonoBehaviour
{
    public ItemBox itemBox;
    public UILabel costTxt;
    public GameObject exchangeBtn;
    /// <summary>
    /// Public so the panel can refresh each row and look rows up by exchange id.
    /// </summary>
    public new_equip_exchange _info;

    void Awake()
    {
        UIEventListener.Get(exchangeBtn).onClick = onClick;
    }

    public void show(new_equip_exchange info)
    {
        _info = info;
        itemBox.show(ResInfo.str2item(info.res));
        ItemInfo req = ResInfo.str2item(info.req);
        int have = Data.bag.getItemCount(req.sysid);
        costTxt.text = ItemConstants.getColorNameByQuality(req) + (have >= req.num ? "[00FF00]" : "[FF0000]") + have + "/" + req.num + "[-]";
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData data = new JsonData();
        data["id"] = _info.id;
        Socket.Send(CMD.RoleMerge_composeexchange, data);
    }
}
