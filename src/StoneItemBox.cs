using UnityEngine;

/// <summary>
/// A stone in the crafting chain: its box, a toggle for the one on display, and an arrow to the
/// next stone of the chain.
/// </summary>
public class StoneItemBox : ItemBox
{
    public UIToggle toggle;
    public GameObject arrow;

    public void show(ItemInfo info, bool hasNext)
    {
        base.show(info, false);
        arrow.SetActive(hasNext);
        toggle.value = false;
    }
}
