/*
 * Draws one reward row of a card collection event. The row's title and up to four item boxes come
 * from the reward config, and its buttons follow a state code from the caller. The claim button
 * sends one of two claim requests depending on the row's day. The make-up button asks for a
 * diamond confirmation before sending a claim for that day. The panel, not the row, handles the
 * replies.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardCollectDayItem : BaseMonoBehaviour
{
    public UILabel titleTxt;

    public GameObject getBtn;

    public GameObject signBtn;

    public GameObject getTxt;

    public ItemBox box1;

    public ItemBox box2;

    public ItemBox box3;

    public ItemBox box4;

    /// <summary>
    /// Box fields in display order, so reward k goes into boxList[k].
    /// </summary>
    private List<ItemBox> boxList;

    private int _id;

    private int _cardId;

    /// <summary>
    /// Day of this row, read from its reward config in show. Day 0 sends the daily-gift request
    /// instead of the gift request.
    /// </summary>
    private int _day;

    public CardCollectPanel cardCollectPanel;

    private void Awake()
    {
        boxList = new List<ItemBox>
        {
            box1,
            box2,
            box3,
            box4
        };
        UIEventListener.Get(getBtn).onClick = onClick;
        UIEventListener.Get(signBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == getBtn)
        {
            card_collect_list card_collect_list = (card_collect_list)Cache.CardCollectListList[_cardId];
            // Day 0 claims through the dailyGift command with only the card id. Any other day
            // claims through the gift command with day set to 0.
            if (_day == 0)
            {
                LitJson.JsonData jsonData = new LitJson.JsonData();
                jsonData["id"] = _cardId;
                Socket.Send(CMD.ActCollectCard_dailyGift, jsonData);
            }
            else
            {
                LitJson.JsonData jsonData = new LitJson.JsonData();
                jsonData["id"] = _cardId;
                jsonData["day"] = 0;
                Socket.Send(CMD.ActCollectCard_gift, jsonData);
            }
        }
        else if (go == signBtn)
        {
            // The cost shown is the item count parsed from the card_collect_pay setting. The claim
            // for this row's day is sent only if the player confirms, and a checked box records
            // the DiamondsTip.CardCollectSign choice.
            setting_info setting_info = (setting_info)Cache.SettingInfo["card_collect_pay"];
            DiamondsDialog.show("提示", $"本次补签需要消耗{ResInfo.str2item(setting_info.value).num}彩钻(优先消耗钻石)", Data.checkDiamondsTip(DiamondsTip.CardCollectSign), delegate (bool boo, bool check)
            {
                if (boo)
                {
                    LitJson.JsonData jsonData = new LitJson.JsonData();
                    jsonData["id"] = _cardId;
                    jsonData["day"] = _day;
                    Socket.Send(CMD.ActCollectCard_gift, jsonData);
                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.CardCollectSign);
                    }
                }
            }, null);
        }
    }

    public void show(int id, int state, int cardId)
    {
        // Builds boxList if show runs before Awake has.
        if (boxList == null)
        {
            Awake();
        }
        _id = id;
        _cardId = cardId;
        card_collect_reward card_collect_reward = (card_collect_reward)Cache.CardCollectRewardList[id];
        _day = card_collect_reward.day;
        titleTxt.text = card_collect_reward.desc;
        for (int i = 0; i < boxList.Count; i++)
        {
            boxList[i].gameObject.SetActive(false);
        }
        List<ItemInfo> list = ResInfo.str2itemList(card_collect_reward.res);
        for (int j = 0; j < list.Count; j++)
        {
            boxList[j].show(list[j], showNum: true);
            boxList[j].gameObject.SetActive(true);
        }
        // State 0 shows a disabled claim button, 1 the make-up button, 2 an enabled claim button
        // and 3 the claimed label. Any other value leaves the buttons unchanged.
        switch (state)
        {
            case 0:
                getBtn.SetActive(value: true);
                getBtn.GetComponent<UIButton>().isEnabled = false;
                signBtn.SetActive(value: false);
                getTxt.SetActive(value: false);
                break;
            case 1:
                getBtn.SetActive(value: false);
                getBtn.GetComponent<UIButton>().isEnabled = false;
                signBtn.SetActive(value: true);
                getTxt.SetActive(value: false);
                break;
            case 2:
                getBtn.SetActive(value: true);
                getBtn.GetComponent<UIButton>().isEnabled = true;
                signBtn.SetActive(value: false);
                getTxt.SetActive(value: false);
                break;
            case 3:
                getBtn.SetActive(value: false);
                getBtn.GetComponent<UIButton>().isEnabled = false;
                signBtn.SetActive(value: false);
                getTxt.SetActive(value: true);
                break;
        }
        // An end_time of 0 on the panel's selected event overrides the state and shows only the
        // label, so that event offers no claims.
        if (cardCollectPanel.mainSelect.cc_benkEndInfo.end_time == 0)
        {
            getBtn.SetActive(value: false);
            signBtn.SetActive(value: false);
            getTxt.SetActive(value: true);
        }
    }
}
