/*
 * Shows one event entry in the card collection list and, when selected, writes that event's texts,
 * picture and end date into the owning panel. show pairs the server entry with its cached config
 * by id and keeps both for showSelect, so show must run first.
 */
using System;
using UnityEngine;

public class CardCollectItem : BaseMonoBehaviour
{
    public UISprite kuang;

    public UISprite icon;

    public UILabel nameTxt;

    public UILabel dateTxt;

    public TipSign tipNum;

    public GameObject select;

    /// <summary>
    /// Server state of the event, which the panel reads for its claim and date checks.
    /// </summary>
    public ActivityData.CardCollectListInfo cc_benkEndInfo;

    public card_collect_list cc_cacheInfo;

    public CardCollectPanel cardCollectPanel;

    public void show(ActivityData.CardCollectListInfo listInfo)
    {
        gameObject.SetActive(value: true);
        card_collect_list card_collect_list = (card_collect_list)Cache.CardCollectListList[listInfo.id];
        cc_benkEndInfo = listInfo;
        cc_cacheInfo = card_collect_list;
        kuang.spriteName = string.Format("{0}{1}", "fettersring", 5);
        Res.showHeadIcon(icon, card_collect_list.model, full: true);
        nameTxt.text = card_collect_list.name;
        // An end_time of 0 marks a past event. Otherwise an end_day of 1000 or more reads as
        // permanent, and an end_day that fails to parse leaves result at 0 and falls through to
        // the date, shown green or red by urgent.
        if (listInfo.end_time != 0)
        {
            int result = -1;
            int.TryParse(card_collect_list.end_day, out result);
            if (result != -1 && result >= 1000)
            {
                dateTxt.text = "[FFFF00]永久";
            }
            else
            {
                DateTime dateTime = StringUtil.ConvertIntDateTime(listInfo.end_time);
                dateTxt.text = string.Format("{0}{1}活动截止", (listInfo.urgent == 0) ? "[00FF00]" : "[FF0000]", dateTime.ToString("MM月dd日"));
            }
        }
        else
        {
            dateTxt.text = "历史活动";
        }
        tipNum.show(listInfo.tips, small: true);
    }

    public void showSelect()
    {
        select.SetActive(value: true);
        tipNum.hide();
        cardCollectPanel.titleTxt.text = cc_cacheInfo.name;
        cardCollectPanel.descTxt.text = cc_cacheInfo.desc_1;
        cardCollectPanel.charaDescTxt.text = cc_cacheInfo.desc_2;
        cardCollectPanel.effectTxt.text = cc_cacheInfo.desc;
        // Uses the event's own background when a texture named cardCollect plus the id exists
        // under UIbg, and a fixed fallback id otherwise.
        Texture texture = Resources.Load<Texture>("UIbg/" + string.Format("{0}{1}", "cardCollect", cc_cacheInfo.id));
        if (texture != null)
        {
            Res.showUIbgTexture(cardCollectPanel.texture, "cardCollect" + cc_cacheInfo.id);
        }
        else
        {
            Res.showUIbgTexture(cardCollectPanel.texture, "cardCollect" + 51001);
        }
        // Same end-date rules as show, written into the panel's endTimeTxt, where an end_time of 0
        // reads as ended.
        if (cc_benkEndInfo.end_time != 0)
        {
            int result = -1;
            int.TryParse(cc_cacheInfo.end_day, out result);
            if (result != -1 && result >= 1000)
            {
                cardCollectPanel.endTimeTxt.text = "[FFFF00]永久";
            }
            else
            {
                DateTime dateTime = StringUtil.ConvertIntDateTime(cc_benkEndInfo.end_time);
                cardCollectPanel.endTimeTxt.text = string.Format("{0}{1}截止", (cc_benkEndInfo.urgent == 0) ? "[00FF00]" : "[FF0000]", dateTime.ToString("MM月dd日"));
            }
        }
        else
        {
            cardCollectPanel.endTimeTxt.text = "[FF0000]活动已结束";
        }
    }

    public void hideSelect()
    {
        select.SetActive(value: false);
    }
}
