/*
 * Shows one land-war mine and sends an attack on its position when tapped. show refreshes the
 * owner and stamina and calls showGemChange for the ore count. showUserHurt flashes a damage text
 * for two seconds, and showCD runs a countdown label that ticks once a second.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// One ore mine of the land: its owner, stamina and ore, the damage of the last attack and the
/// cooldown after it changed hands. A tap attacks it.
/// </summary>
public class LandWarMineral : BaseMonoBehaviour
{
    public UILabel ownerTxt;
    public UILabel hpTxt;
    public UILabel gemTxt;
    public UILabel hurtTxt;
    public UILabel cdTxt;

    public LandWarData.Gem gemInfo;
    private int cd;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
        hurtTxt.gameObject.SetActive(false);
        cdTxt.gameObject.SetActive(false);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData da = new JsonData();
        da["pos"] = gemInfo.pos;
        Socket.Send(CMD.UnionWar_fire, da);
    }

    public void show(LandWarData.Gem info)
    {
        gemInfo = info;
        // An empty owner marks the mine as unowned. Otherwise the label is built from uname and
        // rname.
        ownerTxt.text = string.IsNullOrEmpty(info.owner) ? "无人占领" : StringUtil.getStarName(info.uname) + info.rname;
        hpTxt.text = "耐力 " + info.hp + "/" + info.hp_max;
        showGemChange();
    }

    public void showGemChange()
    {
        gemTxt.text = "矿石 " + gemInfo.gem + "/" + gemInfo.total;
    }

    public void showUserHurt(string text)
    {
        hurtTxt.text = text;
        hurtTxt.gameObject.SetActive(true);
        // Cancelling first restarts the timer, so each new hit keeps the text up for a full two
        // seconds.
        CancelInvoke("hideHurt");
        Invoke("hideHurt", 2);
    }

    void hideHurt()
    {
        hurtTxt.gameObject.SetActive(false);
    }

    public void showCD(int time)
    {
        cd = time;
        // Cancelling first keeps a repeated showCD from running two countdowns at once.
        CancelInvoke("showTime");
        showTime();
        InvokeRepeating("showTime", 1, 1);
    }

    void showTime()
    {
        cdTxt.text = "[ff0000]" + cd + "[-]";
        cdTxt.gameObject.SetActive(cd > 0);
        // cd is shown and then decremented. showCD(3) shows 3, 2, 1 and then 0, hiding the label
        // and stopping on that last tick.
        if (cd-- <= 0)
            CancelInvoke("showTime");
    }
}
