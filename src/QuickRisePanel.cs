/*
 * Offers a diamond purchase that lifts the role straight to a catch-up level. show() fills the
 * levels from Data.activity.actCatchupInfo and the price from the level_catch_up_req setting.
 * Confirming the dialog sends ActCatchup_do. The reply closes the panel, hides the index panel's
 * gift button and stops the index panel's catch-up info callback.
 */
using LitJson;
using UnityEngine;

public class QuickRisePanel : BaseMonoBehaviour
{
    public UILabel highTxt;
    public UILabel goToTxt;
    public UILabel priceTxt;
    public UILabel btnGoToTxt;
    public GameObject goToBtn;
    public GameObject closeBtn;
    /// <summary>
    /// Set by show(), which OnEnable runs only when Socket exists. The buy click reads it.
    /// </summary>
    setting_info level_catch_up_req;

    public void Awake()
    {
        UIEventListener.Get(goToBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;

    }

    public void onClick(GameObject go)
    {
        if (go == goToBtn)
        {
            // The setting value is a reward string; only its amount is shown as the price.
            string needDiamonds = ResInfo.str2item(level_catch_up_req.value).num.ToString();
            DiamondsDialog.show("提示", "本次购买需要" + needDiamonds + "彩钻(只消耗彩钻)", 
                Data.checkDiamondsTip(DiamondsTip.CatchupBuy),(Boo, Check) => {
                    if (Boo)    //选择了购买
                    {
                        Socket.Send(CMD.ActCatchup_do, null, null);
                        if (Check)
                        {
                            Data.addDiamondsTip(DiamondsTip.CatchupBuy);
                        }
                    }
                }, null);
        }
        else if (go == closeBtn)
        {
            main.hideQuickRisePanel();
        }

    }
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActCatchup_do, onDo);
            show();
        }
    }
    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActCatchup_do, onDo);
        }
    }

    void onDo(JsonData msg)
    {
        main.hideQuickRisePanel();
        // After a successful catch-up, the gift button is hidden and the grid repositioned to
        // close the gap.
        BaseMonoBehaviour.main.indexPanel.giftBtn10.SetActive(false);
        BaseMonoBehaviour.main.indexPanel.giftGrid.Reposition();
        Socket.removeCallBack(CMD.ActCatchup_info, main.indexPanel.onActCatchupInfo);
    }

    void show()
    {
        highTxt.text = Data.activity.actCatchupInfo.level_hi + "级";
        goToTxt.text = Data.activity.actCatchupInfo.level.ToString();
        btnGoToTxt.text = "直达" + Data.activity.actCatchupInfo.level + "级";
        level_catch_up_req = (setting_info)Cache.SettingInfo["level_catch_up_req"];
        priceTxt.text = ResInfo.str2item(level_catch_up_req.value).num.ToString();
    }
}
