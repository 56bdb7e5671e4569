using UnityEngine;

/// <summary>
/// The heroes to pick one for awakening, each with its level and awakening; the picked one is
/// named above the list.
/// </summary>
public class HeroAwakeList : BaseMonoBehaviour
{
    public HeroScrollView heroList;
    public UILabel selectTxt;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => main.hideHeroAwakeList();
    }

    void OnEnable()
    {
        if (!Data.hero.Init)
            return;
        heroList.removeItems();
        foreach (HeroInfo info in Data.hero.heroList)
        {
            heroList.addItem(info, this).name = "hero" + info.pid;
        }
        heroList.Reposition();
        selectTxt.text = string.Empty;
    }

    public void showSelect(HeroInfo info)
    {
        selectTxt.text = HeroConstants.getHeroName(info);
    }
}
