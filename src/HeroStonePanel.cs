using UnityEngine;

/// <summary>
/// The awakening-stone screen: the fielded heroes in their slots, and the stones of the one
/// selected; a stone opens its crafting.
/// </summary>
public class HeroStonePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UILabel levelTxt;
    public HeroStoneMergyPanel mergyPanel;

    private StoneItemBox[] stoneBoxes = new StoneItemBox[5];

    public void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        for (int i = 0; i < stoneBoxes.Length; i++)
        {
            stoneBoxes[i] = transform.FindChild("stones/stone" + (i + 1)).GetComponent<StoneItemBox>();
            UIEventListener.Get(stoneBoxes[i].gameObject).onClick = onClick;
        }
        // The crafting reads a box's slot from its prefab name: downItemBox1..3, stoneItemBox1..6.
        ItemBox[] boxes = { mergyPanel.downBox1, mergyPanel.downBox2, mergyPanel.downBox3,
            mergyPanel.box1, mergyPanel.box2, mergyPanel.box3, mergyPanel.box4, mergyPanel.box5, mergyPanel.box6 };
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].name = i < 3 ? "downItemBox" + (i + 1) : "stoneItemBox" + (i - 2);
        }
        mergyPanel.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        show();
    }

    public void OnDisable()
    {
        mergyPanel.gameObject.SetActive(false);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            main.hideHeroStonePanel();
            return;
        }
        mergyPanel.show(go.GetComponent<StoneItemBox>().itemInfo);
    }

    /// <summary>
    /// Slots above fight_max are locked; the first fielded hero is selected.
    /// </summary>
    public void show()
    {
        bool selected = false;
        for (int i = 1; i <= 15; i++)
        {
            HeroStoneItem item = getItem(i);
            item.panel = this;
            item.show(i, i > Data.role.fight_max);
            if (i > Data.role.fight_max)
                continue;
            item.show(Data.hero.fightList == null ? null : (HeroInfo)Data.hero.fightList[i]);
            if (!selected && item.info != null)
            {
                selected = true;
                item.showSelect();
            }
        }
    }

    public void hideSelect()
    {
        for (int i = 1; i <= Data.role.fight_max; i++)
        {
            getItem(i).hideSelect();
        }
    }

    /// <summary>
    /// The hero's stones s1..s5 (config item ids; empty or "0" is an empty slot).
    /// </summary>
    public void showSelectInfo(HeroInfo info, HeroStoneItem item)
    {
        HeroData.HeroStones heroStones = Data.hero.getHeroStone(info.pid);
        levelTxt.text = "天赋Lv." + heroStones.level;
        string[] stones = { heroStones.stones.s1, heroStones.stones.s2, heroStones.stones.s3, heroStones.stones.s4, heroStones.stones.s5 };
        for (int i = 0; i < stones.Length; i++)
        {
            if (string.IsNullOrEmpty(stones[i]) || stones[i] == "0")
                stoneBoxes[i].gameObject.SetActive(false);
            else
                stoneBoxes[i].show(ItemInfo.createItemInfoByBaseId(stones[i], 1), false);
        }
    }

    HeroStoneItem getItem(int pos)
    {
        return transform.FindChild("bg/HeroStoneItem" + pos).GetComponent<HeroStoneItem>();
    }
}
