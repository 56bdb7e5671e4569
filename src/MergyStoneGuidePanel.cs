/*
 * Builds the exchange rows once, on the first show, sorted by exchange id. Later shows only call
 * each row's show again with the entry it already holds, which updates the held counts.
 * getStoneItemById finds a row by exchange id and returns null when none matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dragon stone exchange: a row for each new_equip_exchange entry, in id order.
/// </summary>
public class MergyStoneGuidePanel : BaseMonoBehaviour
{
    public MergyStoneGuideItem stoneItem;
    public UIGrid grid;
    public GameObject closeBtn;
    private List<MergyStoneGuideItem> items = new List<MergyStoneGuideItem>();

    void Awake()
    {
        stoneItem.gameObject.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    public void show()
    {
        gameObject.SetActive(true);
        if (items.Count == 0)
        {
            ArrayList ids = new ArrayList(Cache.NewEquipExchangeList.Keys);
            // The boxed int keys are sorted ascending, which sets both the row order and the
            // pairing in the next loop.
            ids.Sort();
            foreach (int id in ids)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, stoneItem.gameObject);
                go.name = "stone" + id;
                go.SetActive(true);
                items.Add(go.GetComponent<MergyStoneGuideItem>());
            }
            // items and ids share the same order, so row i gets the entry keyed ids[i].
            for (int i = 0; i < ids.Count; i++)
                items[i].show((new_equip_exchange)Cache.NewEquipExchangeList[ids[i]]);
            grid.Reposition();
        }
        else
        {
            foreach (MergyStoneGuideItem item in items)
                item.show(item._info);
        }
    }

    public MergyStoneGuideItem getStoneItemById(int id)
    {
        return items.Find(item => item._info.id == id);
    }
}
