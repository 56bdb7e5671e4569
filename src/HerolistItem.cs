using UnityEngine;

/// <summary>
/// A row of the awakening list: the hero's picture, name, level and awakening; a tap picks it.
/// </summary>
public class HerolistItem : BaseMonoBehaviour
{
    public HeroBox hero;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel wakeTxt;
    public HeroAwakeList list;
    public HeroInfo info;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go => list.showSelect(info);
    }

    public void show(HeroInfo hinfo)
    {
        info = hinfo;
        hero.show(info.baseInfo.model, info.baseInfo.appraise);
        nameTxt.text = HeroConstants.getHeroName(info);
        levelTxt.text = "Lv." + info.level;
        wakeTxt.text = "觉醒+" + info.wake_level;
    }
}
