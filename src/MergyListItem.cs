using UnityEngine;

/// <summary>
/// A piece of equipment in the breakdown list; a click ticks it (gou shown) or unticks it.
/// </summary>
public class MergyListItem : BaseMonoBehaviour
{
    public ItemBox itemBox;
    public UILabel cpiTxt;
    public GameObject gou;
    public ItemInfo info;
    private bool canTick;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go =>
        {
            if (canTick)
                gou.SetActive(!gou.activeSelf);
        };
    }

    public void show(ItemInfo item, bool tick)
    {
        info = item;
        canTick = tick;
        gou.SetActive(false);
        itemBox.show(item, false);
        cpiTxt.text = "战力:" + item.cpi;
    }
}
