/*
 * Shows the result when a land is won outright and, on either button, closes itself, sends the
 * leave-land command and returns to the land list. Type 2 means all ore was mined; any other type
 * shows the winner's name with the rate from the union_war_immediate_rate setting.
 */
using UnityEngine;

public class LandWarTipPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel descTxt;
    public UISprite mineSp;
    public GameObject okBtn;
    public GameObject closeBtn;

    public void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(okBtn).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        // Both buttons share this handler, so confirming and closing both leave the land.
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        Socket.Send(CMD.UnionWar_leaveland, null, null);
        main.hideLandWarPanel();
        main.showLandListPanel(true);
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    public void show(LandWarData.LandBalance value)
    {
        titleTxt.text = "[ff0808]领地已被占领[-]";
        if (value.type == 2)
        {
            descTxt.text = "由于此领地所有的矿石被采空, 故此领地积分最高的骑士团因此直接取得胜利, 此领地争夺关闭";
        }
        else
        {
            setting_info rateInfo = (setting_info)Cache.SettingInfo["union_war_immediate_rate"];
            descTxt.text =
                "由于[ffff00]" + value.name + "[-]骑士团已经采取了此领地[ffff00]" + rateInfo.value + "%[-]以上的矿石，因此直接取得胜利，此领地争夺关闭";
        }

    }
}
