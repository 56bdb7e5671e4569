using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// 充值: the VIP cards (pay_info rows), the diamond packs (deposit rows) and the shop's items
/// (mall rows), with today's limits; a held card's daily gift is claimed here.
/// </summary>
public class RechargePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIGrid cardGrid;
    public GameObject cardItem;
    public MallScrollView depositList;
    public MallScrollView mallList;

    //会员卡 {pay id: RechargeCardItem}
    private Hashtable cardList = new Hashtable();

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        cardItem.SetActive(false);
        // A card's days left show only while it is held.
        cardItem.transform.Find("remainTxt").gameObject.SetActive(false);
        foreach (pay_info info in sorted(Cache.PayInfo))
        {
            // The cards are the paid items that grant a VIP level; the others are paid elsewhere.
            if (!Cache.VipList.ContainsKey(info.id))
                continue;
            GameObject go = NGUITools.AddChild(cardGrid.gameObject, cardItem);
            go.name = "card" + info.id;
            go.SetActive(true);
            RechargeCardItem item = go.AddComponent<RechargeCardItem>();
            item.show(info);
            cardList[info.id] = item;
        }
        cardGrid.Reposition();
        foreach (deposit info in sorted(Cache.DepositList))
            depositList.addItem(info);
        foreach (mall info in sorted(Cache.MallList))
            mallList.addItem(info);
        depositList.Reposition();
        mallList.Reposition();
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.Vip_dailyGift, onDailyGift);
        showCards();
        if (Data.mall.Init)
        {
            depositList.showLimit();
            mallList.showLimit();
        }
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Vip_dailyGift, onDailyGift);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.hideRechargePanel();
    }

    /// <summary>
    /// The claimed card's gift is taken for today.
    /// </summary>
    void onDailyGift(JsonData msg)
    {
        ((ActivityData.VipCard)Data.activity.vipCardList[(int)msg["data"]["id"]]).daily = 2;
        showCards();
    }

    void showCards()
    {
        foreach (DictionaryEntry card in cardList)
            ((RechargeCardItem)card.Value).showData((ActivityData.VipCard)Data.activity.vipCardList[card.Key]);
    }

    /// <summary>
    /// A table's rows in the order of their keys.
    /// </summary>
    static ArrayList sorted(Hashtable table)
    {
        ArrayList keys = new ArrayList(table.Keys);
        keys.Sort();
        ArrayList rows = new ArrayList();
        foreach (object key in keys)
            rows.Add(table[key]);
        return rows;
    }
}
