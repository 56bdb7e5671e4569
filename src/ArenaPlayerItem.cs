using UnityEngine;

/// <summary>
/// One member of the ladder tier: rank, name, level, fighting power and the good and bad cards
/// used on him; a click chooses him for the current card.
/// </summary>
public class ArenaPlayerItem : BaseMonoBehaviour
{
    public UILabel rankTxt;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel cpiTxt;
    public UILabel goodTxt;
    public UILabel badTxt;
    public UISprite icon;
    public GameObject useBtn;
    public GameObject selectBox;
    public LadderData.Member info;
    public ArenaPanel panel;

    void Awake()
    {
        UIEventListener.Get(useBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        panel.showSelect(info);
    }

    public void show(LadderData.Member info)
    {
        this.info = info;
        gameObject.SetActive(true);
        rankTxt.text = info.rank + "";
        nameTxt.text = HeroConstants.getHeroName(info.name, info.quality);
        levelTxt.text = "Lv." + info.level;
        cpiTxt.text = "战力：" + StringUtil.formatCount(info.cpi);
        goodTxt.text = info.good + "";
        badTxt.text = info.bad + "";
        Res.showHeadIcon(icon, info.mod, true);
        selectBox.SetActive(false);
    }

    public void showSelect(LadderData.Member info)
    {
        selectBox.SetActive(info == this.info);
    }
}
