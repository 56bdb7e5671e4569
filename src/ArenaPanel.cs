/*
 * Fetches the ladder with Ladder_getinfo each time the panel is enabled and draws it when
 * onInfoBack runs. The three socket callbacks are registered before that request is sent and are
 * removed on disable, so replies that arrive while the panel is hidden are not handled here.
 * onInfoBack replaces Data.ladder and rebuilds both scroll lists. onRankBack loads rank data into
 * Data.ladder and opens rankListPanel. onCardBack relies on cardPanel.eventId still naming the
 * event that was just answered. Member rows get this panel passed through addItem, and event rows
 * get it in their panel field.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// The ladder: the tier and own rank, the tier's members, the cards used on the player, and the
/// tier-change notice, the reward and the rank list. A member chosen gets the current card.
/// </summary>
public class ArenaPanel : BaseMonoBehaviour
{
    public GameObject backBtn;
    public GameObject awardBtn;
    public GameObject rankBtn;
    public UILabel titleTxt;
    public UILabel rankTxt;
    public UILabel cardTxt;
    public ArenaScrollView list;
    public EventListScrollView eventList;
    public CardOKPanel cardPanel;
    public ArenaResultPanel resultPanel;
    public AwardPanel rewardPanel;
    public RankListPanel rankListPanel;

    void Awake()
    {
        UIEventListener.Get(backBtn).onClick = onClick;
        UIEventListener.Get(awardBtn).onClick = onClick;
        UIEventListener.Get(rankBtn).onClick = onClick;
    }

    void OnEnable()
    {
        // Callbacks are added before Ladder_getinfo is sent, so its reply already has a handler.
        Socket.addCallBack(CMD.Ladder_getinfo, onInfoBack);
        Socket.addCallBack(CMD.Ladder_getrank, onRankBack);
        Socket.addCallBack(CMD.Ladder_card, onCardBack);
        Socket.Send(CMD.Ladder_getinfo, null);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Ladder_getinfo, onInfoBack);
        Socket.removeCallBack(CMD.Ladder_getrank, onRankBack);
        Socket.removeCallBack(CMD.Ladder_card, onCardBack);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == backBtn)
        {
            // Back hides this screen before the index screen is shown.
            main.hideArenaPanel();
            main.showIndexPanel();
        }
        else if (go == awardBtn)
        {
            rewardPanel.gameObject.SetActive(true);
            rewardPanel.show(1);
        }
        else if (go == rankBtn)
        {
            Socket.Send(CMD.Ladder_getrank, null);
        }
    }

    void onInfoBack(JsonData msg)
    {
        // The reply replaces Data.ladder outright. init runs before rank, membersList and
        // eventsList are read below.
        Data.ladder = CacheData.json2info<LadderData>(msg["data"]);
        Data.ladder.init();
        titleTxt.text = ((ladder)Cache.LadderList[Data.ladder.id]).name;
        rankTxt.text = "第" + Data.ladder.rank + "名";
        showCard();
        list.removeItems();
        // Each member row is named after the member id, so rows can be found by id.
        foreach (LadderData.Member member in Data.ladder.membersList)
            list.addItem(member, this).name = member.id;
        list.Reposition();
        eventList.removeItems();
        foreach (LadderData.Event ev in Data.ladder.eventsList)
        {
            // Only events whose done is 0 are listed. Each is named event plus its id; for
            // example, event id 7 gives event7.
            if (ev.done == 0)
            {
                ArenaCardListScrollItem item = eventList.addItem(ev);
                item.panel = this;
                item.name = "event" + ev.id;
            }
        }
        eventList.Reposition();
        resultPanel.show();
    }

    void onRankBack(JsonData msg)
    {
        Data.ladder.initRankData(msg["data"]["list"]);
        rankListPanel.show();
    }

    /// <summary>
    /// The answered event leaves the list; the reply carries the cards left.
    /// </summary>
    void onCardBack(JsonData msg)
    {
        // The row to drop is found through cardPanel.eventId, so the card panel must still hold
        // the event it answered.
        eventList.removeItemByID(cardPanel.eventId);
        // cards is replaced whole from the reply. initCardInfo runs before showCard reads cardRest
        // and nowCardInfo.
        Data.ladder.cards = CacheData.json2info<JsonData[]>(msg["data"]["cards"]);
        Data.ladder.initCardInfo();
        showCard();
    }

    void showCard()
    {
        // With cardRest 0 the label shows 0 and nowCardInfo is not read. Otherwise it shows the
        // card's name, x and the count; for example, 3 cards left gives the name followed by x3.
        cardTxt.text = "卡片：" + (Data.ladder.cardRest == 0 ? "0" : Data.ladder.nowCardInfo.name + "x" + Data.ladder.cardRest);
    }

    /// <summary>
    /// Marks the member in the list first, then opens the card panel on that same member.
    /// </summary>
    public void showSelect(LadderData.Member info)
    {
        list.showSelect(info);
        cardPanel.show(info);
    }
}
