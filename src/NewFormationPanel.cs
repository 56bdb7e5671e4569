using LitJson;
using UnityEngine;

/// <summary>
/// The lineup: its slots (a fielded hero, empty, or locked) and the heroes off it, which are
/// dragged onto a slot to field them or onto fireOut to dismiss them; the selected slot's hero is
/// fed below.
/// </summary>
public class NewFormationPanel : BaseMonoBehaviour
{
    public HeroNewFormationList upList;
    public HeroFormationList heroList;
    public HeroExpPanel expPanel;
    public GameObject fireOut;
    public UILabel bagNumTxt;
    private bool started;

    /// <summary>
    /// The first time, the lists are filled once they have woken (they start empty).
    /// </summary>
    void Start()
    {
        started = true;
        show();
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.RoleHero_sell, onSell);
        if (started)
            show();
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.RoleHero_sell, onSell);
        expPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The reply names the dismissed heroes in data.del.
    /// </summary>
    void onSell(JsonData msg)
    {
        Data.hero.heroDelete(msg["data"]["del"]);
        show();
    }

    /// <summary>
    /// Slots 1..fight_max are open; the lineup rows and hero heads are named slotN and heroPID.
    /// </summary>
    public void show()
    {
        upList.removeItems();
        heroList.removeItems();
        for (int pos = 1; pos <= 15; pos++)
        {
            GameObject row = upList.addItem(null, this);
            row.name = "slot" + pos;
            HeroInfoItem item = row.GetComponent<HeroInfoItem>();
            item.show(pos, pos > Data.role.fight_max);
            if (pos <= Data.role.fight_max)
                item.show((HeroInfo)Data.hero.fightList[pos], true);
        }
        upList.Reposition();
        foreach (HeroInfo info in Data.hero.heroList)
        {
            if (info.pos <= 0)
                heroList.addItem(info).name = "hero" + info.pid;
        }
        heroList.Reposition();
        bagNumTxt.text = Data.bag.getItemByType(ItemInfo.TypeHero).Count.ToString();
    }

    public void hideSelect()
    {
        upList.hideSelect();
    }

    public void showSelectInfo(HeroInfo info)
    {
        expPanel.show(info);
    }
}
