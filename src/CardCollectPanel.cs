/*
 * Runs the card collection event screen, with a list of events and the selected event's card
 * details. Enabling the panel registers socket callbacks and requests the event data. onGetInfo
 * stores that data, applies channel overrides to the cached configs and rebuilds the list through
 * show. Selecting another entry requests its card data, which onCardInfo draws, as it also does
 * for the gift and daily-gift replies. mainSelect and the countTime preview timer are shared by
 * the click handlers and reset on disable or reselection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardCollectPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;

    public UILabel endTimeTxt;

    public UILabel descTxt;

    public UILabel effectTxt;

    public UILabel charaDescTxt;

    public UIScrollView visableView;

    public CardCollectScrollView mainScrollView;

    public CardCollectDayScrollView cardScrollView;

    public Transform cardGrid;

    private List<CardCollectItem> mainList;

    public CardCollectItem mainSelect;

    public CardCollectTexItem cardSelect;

    public HeroBox heroBox;

    public GameObject unGetSign;

    public GameObject setAvatarBtn;

    public GameObject cancelAvatarBtn;

    public UILabel tipTxt;

    public UISpriteAnimation effect;

    /// <summary>
    /// Seconds elapsed in the avatar preview, where 0 means no preview is running.
    /// </summary>
    private int countTime;

    public GameObject returnBtn;

    public GameObject tipBtn;

    public GameObject right;

    public GameObject left;

    public UITexture texture;

    public void Awake()
    {
        heroBox.avatar.changeDirect = BaseAvatar.Direct.Right;
        UIEventListener.Get(setAvatarBtn).onClick = onClick;
        UIEventListener.Get(cancelAvatarBtn).onClick = onClick;
        UIEventListener.Get(heroBox.gameObject).onClick = onClick;
        UIEventListener.Get(returnBtn).onClick = onClick;
        // The tip button shows its tooltip only while held and hides it on release.
        UIEventListener.Get(tipBtn).onPress = onPress;
    }

    private void onPress(GameObject go, bool state)
    {
        if (state)
        {
            UITooltip.Show("1,激活特典头像可以增加所有上阵勇者的基础属性;\n2,基础属性是指勇者在LV.1时候的生命和攻击力,不受其他模块的影响,也不影响其他模块的加成;\n3,活动结束后,未激活的特典头像活动将不再显示,已激活的头像会一直保留;\n4,本活动中的所有角色形象都经过正版授权,可能由于授权到期而提前终止活动,请大家谅解;");
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == setAvatarBtn)
        {
            LitJson.JsonData jsonData = new LitJson.JsonData();
            // Uses the selected event as the avatar source, and onAvatarBack handles the reply.
            jsonData["cardid"] = mainSelect.cc_benkEndInfo.id;
            Socket.Send(CMD.ActCollectCard_avatar, jsonData);
        }
        else if (go == cancelAvatarBtn)
        {
            LitJson.JsonData jsonData = new LitJson.JsonData();
            // An empty card id clears the avatar.
            jsonData["cardid"] = string.Empty;
            Socket.Send(CMD.ActCollectCard_avatar, jsonData);
        }
        else if (go == heroBox.gameObject)
        {
            // Ignores clicks while a preview is counting down.
            if (countTime == 0)
            {
                showAvatar();
            }
        }
        else if (go == returnBtn)
        {
            main.hideCardCollectPanel();
            main.showIndexPanel();
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
            // Card, gift and daily-gift replies all refresh the card details through onCardInfo.
            Socket.addCallBack(CMD.ActCollectCard_getinfo, onGetInfo);
            Socket.addCallBack(CMD.ActCollectCard_card, onCardInfo);
            Socket.addCallBack(CMD.ActCollectCard_gift, onCardInfo);
            Socket.addCallBack(CMD.ActCollectCard_avatar, onAvatarBack);
            Socket.addCallBack(CMD.ActCollectCard_dailyGift, onCardInfo);
            Socket.Send(CMD.ActCollectCard_getinfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActCollectCard_getinfo, onGetInfo);
            Socket.removeCallBack(CMD.ActCollectCard_card, onCardInfo);
            Socket.removeCallBack(CMD.ActCollectCard_gift, onCardInfo);
            Socket.removeCallBack(CMD.ActCollectCard_avatar, onAvatarBack);
            Socket.removeCallBack(CMD.ActCollectCard_dailyGift, onCardInfo);
        }
        // Stops a running preview timer so it does not fire while hidden, and ends the preview.
        CancelInvoke();
        countTime = 0;
        tipTxt.text = "(点击查看头像)";
        unGetSign.SetActive(value: true);
    }

    private void onGetInfo(LitJson.JsonData msg)
    {
        print(Manager.loginMsg.channel);
        Data.activity.initCardCollect(msg["data"]);
        IDictionaryEnumerator enumerator = Cache.CardCollectListList.GetEnumerator();
        while (enumerator.MoveNext())
        {
            object key = enumerator.Key;
            object value = enumerator.Value;
            // Channel overrides are keyed by event id followed by the role's channel; each event
            // takes its own.
            string channelKey = key.ToString() + Data.role.channel;
            if (Cache.CardCollectChannelList.ContainsKey(channelKey))
            {
                card_collect_channel card_collect_channel = (card_collect_channel)Cache.CardCollectChannelList[channelKey];
                ((card_collect_list)value).icon = card_collect_channel.icon;
                ((card_collect_list)value).model = card_collect_channel.model;
                ((card_collect_list)value).image = card_collect_channel.image;
                ((card_collect_list)value).desc_2 = card_collect_channel.desc_2;
            }
        }
        show();
    }

    private void onCardInfo(LitJson.JsonData msg)
    {
        // Stores the card data before cardSelect draws it.
        Data.activity.initCardCollectCard(msg["data"]);
        cardSelect.show(Data.activity.cardCollect.cardInfo);
    }

    private void onGiftBack(LitJson.JsonData msg)
    {
    }

    private void onAvatarBack(LitJson.JsonData msg)
    {
        // Shows the cancel button when the role's model equals the selected event's model, and the
        // set button otherwise.
        if (Data.role.mod == mainSelect.cc_cacheInfo.model)
        {
            setAvatarBtn.SetActive(value: false);
            cancelAvatarBtn.SetActive(value: true);
        }
        else
        {
            setAvatarBtn.SetActive(value: true);
            cancelAvatarBtn.SetActive(value: false);
        }
    }

    private void onDailyGiftBack(LitJson.JsonData msg)
    {
    }

    /// <summary>
    /// Rebuilds the event list and selects the first entry; an empty list selects and shows none.
    /// </summary>
    public void show()
    {
        mainList = new List<CardCollectItem>();
        mainScrollView.removeItems();
        for (int i = 0; i < Data.activity.cardCollect.mainList.Count; i++)
        {
            GameObject itemObj = mainScrollView.addItem(Data.activity.cardCollect.mainList[i]);
            CardCollectItem component = itemObj.GetComponent<CardCollectItem>();
            mainList.Add(component);
        }
        mainScrollView.Reposition();
        if (mainList.Count == 0)
        {
            return;
        }
        mainList[0].showSelect();
        mainSelect = mainList[0];
        // Every entry gets the same handler, and a click on the entry already selected does
        // nothing.
        for (int j = 0; j < mainList.Count; j++)
        {
            UIEventListener.Get(mainList[j].gameObject).onClick = delegate (GameObject go)
            {
                if (mainSelect.gameObject != go)
                {
                    mainSelect.hideSelect();
                    CardCollectItem component = go.GetComponent<CardCollectItem>();
                    component.showSelect();
                    mainSelect = component;
                    // Switching events ends any preview and requests the new event's card data,
                    // which arrives in onCardInfo.
                    countTime = 0;
                    tipTxt.text = "(点击查看头像)";
                    unGetSign.SetActive(value: true);
                    CancelInvoke("showExhibit");
                    LitJson.JsonData jsonData = new LitJson.JsonData();
                    jsonData["id"] = component.cc_benkEndInfo.id;
                    Socket.Send(CMD.ActCollectCard_card, jsonData);
                }
            };
        }
        // Draws whatever card data Data.activity.cardCollect.cardInfo holds at this point.
        cardSelect.show(Data.activity.cardCollect.cardInfo);
    }

    private void showAvatar()
    {
        unGetSign.SetActive(value: false);
        effect.gameObject.SetActive(value: true);
        effect.ResetToBeginning();
        effect.Play();
        // Unless done is 1, a timer starts counting down the preview. With done at 1, the preview
        // stays and the tip label is hidden.
        if (cardSelect.cc_benkEndInfo.done != 1)
        {
            InvokeRepeating("showExhibit", 0f, 1f);
        }
        else
        {
            tipTxt.gameObject.SetActive(value: false);
        }
    }

    private void showExhibit()
    {
        // Runs once at once and then each second. Calls one to five show 5 down to 1 seconds left
        // and raise countTime to 5. The sixth call, about five seconds in, resets the label, shows
        // unGetSign again and stops the timer.
        if (countTime >= 5)
        {
            countTime = 0;
            tipTxt.text = "(点击查看头像)";
            unGetSign.SetActive(value: true);
            CancelInvoke("showExhibit");
        }
        else
        {
            tipTxt.text = $"({5 - countTime}秒后结束查看)";
            countTime++;
        }
    }
}
