/*
 * Creates one CollectItem per hero_collect_info the first time it is shown and reuses them
 * afterwards. Items are paired with the id-sorted info list by position, so that order must stay
 * the same between calls. Choosing an entry highlights it and fills the slot grid; the pool of
 * CollectHeroItem slots grows as needed, and extra slots are hidden. Collect_set replies are
 * handled only while the panel is enabled; they update Data.collect and refresh every slot and
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The hero-card collection: the entries of hero_collect_info, and the card slots of the one
/// selected, where a card is mounted or taken off.
/// </summary>
public class CollectPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIGrid grid;
    public CollectItem item;
    public UIGrid heroGrid;
    public CollectHeroItem heroItem;

    private List<CollectItem> items = new List<CollectItem>();
    private List<CollectHeroItem> heroItems = new List<CollectHeroItem>();
    private hero_collect_info selectInfo;

    public void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        item.gameObject.SetActive(false);
        heroItem.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        Socket.addCallBack(CMD.Collect_set, onSet);
        show();
    }

    public void OnDisable()
    {
        Socket.removeCallBack(CMD.Collect_set, onSet);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.hideCollectPanel();
    }

    /// <summary>
    /// The entries by id; the first is selected.
    /// </summary>
    public void show()
    {
        // Items are created only once, so infos added to the cache later never get an item of
        // their own.
        if (items.Count == 0)
        {
            foreach (hero_collect_info info in sortedInfos())
            {
                CollectItem entry = NGUITools.AddChild(grid.gameObject, item.gameObject).GetComponent<CollectItem>();
                entry.name = "collect" + info.id;
                entry.panel = this;
                entry.gameObject.SetActive(true);
                items.Add(entry);
            }
            grid.Reposition();
        }
        showItems();
        // Every show selects the entry with the lowest id again.
        if (items.Count > 0)
            showSelect((hero_collect_info)sortedInfos()[0], items[0]);
    }

    /// <summary>
    /// The card slots of the entry: pos 1.. for the cards of its hero_req.
    /// </summary>
    public void showSelect(hero_collect_info info, CollectItem collectItem)
    {
        selectInfo = info;
        foreach (CollectItem entry in items)
        {
            entry.select.SetActive(entry == collectItem);
        }
        string[] cards = StringUtil.Split(info.hero_req, ",");
        // Slots are pooled. For example, an entry with 3 cards creates card1 to card3; a later
        // entry with 2 cards reuses them and hides card3.
        while (heroItems.Count < cards.Length)
        {
            CollectHeroItem slot = NGUITools.AddChild(heroGrid.gameObject, heroItem.gameObject).GetComponent<CollectHeroItem>();
            slot.name = "card" + (heroItems.Count + 1);
            heroItems.Add(slot);
        }
        for (int i = 0; i < heroItems.Count; i++)
        {
            // Each card is built from its base id with count 1. The slot also gets the entry id
            // and its 1-based pos.
            if (i < cards.Length)
                heroItems[i].show(ItemInfo.createItemInfoByBaseId(cards[i], 1), info.id, i + 1);
            else
                heroItems[i].hide();
        }
        heroGrid.Reposition();
    }

    /// <summary>
    /// The server took the mount or unmount: the slots and the entries show it.
    /// </summary>
    void onSet(JsonData msg)
    {
        JsonData data = msg["data"];
        // type, id and pos are turned to strings before conversion, so either JSON numbers or
        // numeric strings are accepted.
        Data.collect.set(System.Convert.ToInt32(data["type"].ToString()), System.Convert.ToInt32(data["id"].ToString()), System.Convert.ToInt32(data["pos"].ToString()));
        foreach (CollectHeroItem slot in heroItems)
        {
            slot.update();
        }
        showItems();
    }

    void showItems()
    {
        ArrayList list = sortedInfos();
        for (int i = 0; i < items.Count; i++)
        {
            // Item i shows the i-th info in id order, matching the order in which the items were
            // created.
            items[i].show((hero_collect_info)list[i]);
        }
    }

    ArrayList sortedInfos()
    {
        ArrayList list = new ArrayList(Cache.HeroCollectInfoList.Values);
        // Sorts ascending by subtracting ids. For example, ids 3 and 1 give 2, so id 1 comes
        // first.
        list.Sort(Comparer<object>.Create((a, b) => ((hero_collect_info)a).id - ((hero_collect_info)b).id));
        return list;
    }
}
