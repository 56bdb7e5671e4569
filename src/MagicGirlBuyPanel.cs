/*
 * Shows the price of one more buy and sends the buy on OK, and both buttons close the panel. show
 * takes the number of buys made today and the level. The price is that level's req column in the
 * act_magical_girl_buy row for the next buy.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Buys one more witch try (level 1) or challenge book (levels 2 and 3) at the act_magical_girl_buy
/// price of the next buy; at most 100 buys of each.
/// </summary>
public class MagicGirlBuyPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel descTxt;
    public UILabel priceTxt;
    public GameObject okBtn;
    public GameObject closeBtn;

    private int _level;

    public void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    public void show(int buyNum, int level)
    {
        _level = level;
        gameObject.SetActive(true);
        string[] names = { "魔女挑战次数", "资深挑战书", "传说挑战书" };
        // level must be 1 to 3, since it indexes names at level - 1.
        titleTxt.text = "购买" + names[level - 1];
        descTxt.text = string.Format("今日已购买{0}/100次", buyNum);
        // With buyNum 4, the row keyed 5 gives the price of the fifth buy.
        act_magical_girl_buy buy = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[buyNum + 1];
        string req = level == 1 ? buy.req_1 : (level == 2 ? buy.req_2 : buy.req_3);
        // Only the count of the req entry is shown, not which item it is.
        priceTxt.text = ResInfo.str2item(req).num + string.Empty;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn)
        {
            JsonData param = new JsonData();
            param["level"] = _level;
            // Each buy is for exactly one.
            param["num"] = 1;
            param["from"] = string.Empty;
            Socket.Send(CMD.ActMagicalGirl_buy, param, null);
        }
        gameObject.SetActive(false);
    }
}
