/*
 * Runs a special-offer activity panel. On enable it registers two socket callbacks and requests
 * the activity info; the reply picks the current item by index, fills the labels, price, discount
 * sprite and title texture, and starts a countdown that ticks once a second. The buy button opens
 * a diamond confirmation whose confirm sends the buy command, and the buy reply gives the next
 * index, where 0 means every item is bought. getNowInfo must run before show, because show reads
 * nowItem, buyCount and titleTextureName, which getNowInfo sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ActSpecialPanel : BaseMonoBehaviour
{
    public UILabel cdTxt;
    public UILabel descTxt;
    public UILabel buyNumTxt;
    public UILabel countTxt1;
    public UILabel countTxt2;
    public UILabel getTxt;
    public UILabel nameTxt;
    public UISprite discountSign;
    public ItemBox itemBox;
    public UIButton buyBtn;
    public GameObject closeBtn;
    /// <summary>
    /// Buyer count for the current index, looked up by getNowInfo; onBuy shows it plus one when the
    /// last item was bought.
    /// </summary>
    private int buyCount;
    public UITexture titleTexture;

    /// <summary>
    /// Entry whose index field equals the chosen index; left as it was if no entry matches.
    /// </summary>
    private ActivityData.ActSpecialList nowItem;
    private string titleTextureName;

    public void Awake()
    {
        UIEventListener.Get(buyBtn.gameObject).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        // Hidden until getNowInfo receives index 0.
        getTxt.gameObject.SetActive(false);
    }

    public void onClick(GameObject go)
    {
        if (go == buyBtn.gameObject)
        {
            // The price in the message comes from countTxt2, which show set from nowItem.gold;
            // when the player confirms with check set, the ActSpecialBuy tip flag is recorded
            // through Data.addDiamondsTip.
            DiamondsDialog.show("提示", "本次购买需要" + countTxt2.text + "彩钻(只消耗彩钻)", Data.checkDiamondsTip(DiamondsTip.ActSpecialBuy), (boo,check) =>
            {
                if (boo)
                {
                    Socket.Send(CMD.ActSpecial_buy);
                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.ActSpecialBuy);
                    }
                }
            });
        }
        else if (go == closeBtn)
        {
            main.hideActSpecialPanel();
        }
    }
    
    public void OnEnable()
    {

        // When Socket tests false, registration and the info request are both skipped.
        if (Socket)
        {
            Socket.addCallBack(CMD.ActSpecial_getinfo , onInfo);
            Socket.addCallBack(CMD.ActSpecial_buy, onBuy);
            // Sent after both callbacks are added, so the reply reaches onInfo.
            Socket.Send(CMD.ActSpecial_getinfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActSpecial_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActSpecial_buy, onBuy);
        }
    }

    private void onBuy(LitJson.JsonData msg)
    {
        // A non-zero next re-renders the panel for that item; 0 leaves the last item on screen and
        // only adds this purchase to the label, e.g. a stored count of 5 shows 6.
        int next = (int) msg["data"]["next"];
        getNowInfo(next);
        if (next != 0)
        {
            show();
        }
        else
        {
            buyNumTxt.text = "已有" + (buyCount + 1) + "人购买";
        }
    }

    private void onInfo(LitJson.JsonData msg)
    {
        Data.activity.initActSpecialInfo(msg["data"]);
        // index may be 0; getNowInfo maps it to the last item.
        getNowInfo(Data.activity.actSpecialInfo.index);
        show();
    }

    private void getNowInfo(int index)
    {

        // Index 0 hides the buy button and shows the got label, and the index becomes
        // itemList.Count, so the entry whose index equals the list length is shown.
        buyBtn.gameObject.SetActive(index != 0);
        getTxt.gameObject.SetActive(index==0);
        if (index == 0)
        {
            index = Data.activity.actSpecialInfo.act.itemList.Count;
        }
        System.Collections.IDictionary dict = Data.activity.actSpecialInfo.count;
        foreach (DictionaryEntry item in dict)
        {
            // Keys and values are untyped dictionary entries, so they go through strings before
            // Convert.ToInt32; if no key matches, buyCount keeps its previous value.
            int key = System.Convert.ToInt32(item.Key.ToString());
            if (key == index)
            {
                buyCount = System.Convert.ToInt32(item.Value.ToString());
                break;
            }
        }

        for (int i = 0; i < Data.activity.actSpecialInfo.act.itemList.Count; i++)
        {
            if (index == Data.activity.actSpecialInfo.act.itemList[i].index)
            {
                nowItem = Data.activity.actSpecialInfo.act.itemList[i];
                break;
            }
        }
        // For example, index 3 gives "ActSpecialBt3".
        titleTextureName = String.Format("{0}{1}", "ActSpecialBt", index);
    }

    private void show()
    {
        showCd();
        InvokeRepeating("showCd", 1, 1);
        ItemInfo item = ResInfo.str2item(nowItem.res);
        descTxt.text = nowItem.desc;
        buyNumTxt.text = "已有" + buyCount + "人购买";
        // Reverses the discount for the full price: gold 80 with discount 8 gives 80/8*10 = 100.
        countTxt1.text = nowItem.gold/nowItem.discount*10 + "";
        countTxt2.text = nowItem.gold + "";
        itemBox.show(item, true);
        // For example, discount 8 selects sprite "8z".
        discountSign.spriteName = nowItem.discount + "z";
        nameTxt.text = ItemConstants.getColorNameByQuality(item);
        Res.showUIbgTexture(titleTexture,titleTextureName);
    }

    private void showCd()
    {
        // With 86400 seconds in a day, more than one day left shows yellow, one day or less shows
        // red, and zero or less ends the activity.
        int leftTime = Data.activity.actSpecialInfo.act.end_time - Data.role.local_time;
        if (leftTime > 86400)
        {
            cdTxt.text = String.Format("{0}{1}","[FFFF00]", StringUtil.timeFormat(leftTime, true, true));
        }
        else if(leftTime > 0 && leftTime <=86400)
        {
            cdTxt.text = String.Format("{0}{1}", "[FF0000]", StringUtil.timeFormat(leftTime, true, true));
        }
        else
        {
            // On expiry it disables buying, clears the role flag, hides and re-lays out the index
            // gift button, and stops the repeating timer.
            cdTxt.text = "活动结束";
            buyBtn.GetComponent<UIButton>().isEnabled = false;
            Data.role.act_special = 0;
            main.indexPanel.giftBtn13.SetActive(false);
            main.indexPanel.giftGrid.Reposition();
            CancelInvoke("showCd");
        }
    }
}
