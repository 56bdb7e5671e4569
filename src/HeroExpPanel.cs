using LitJson;

/// <summary>
/// Feeding the selected hero: its name, level and experience, and the foods that are held down to
/// pile them up and released to feed them.
/// </summary>
public class HeroExpPanel : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel expTxt;
    public HeroFoodItem food1;
    public HeroFoodItem food2;
    public HeroFoodItem food3;
    public HeroInfo _selectInfo;
    private long addExp;

    void OnEnable()
    {
        Socket.addCallBack(CMD.RoleHero_addexp, onAddExp);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.RoleHero_addexp, onAddExp);
    }

    /// <summary>
    /// The fed hero comes back in the reply's change.
    /// </summary>
    void onAddExp(JsonData msg)
    {
        show(Data.hero.getHeroInfo(_selectInfo.pid));
    }

    public void show(HeroInfo info)
    {
        gameObject.SetActive(true);
        _selectInfo = info;
        addExp = 0;
        nameTxt.text = HeroConstants.getHeroName(info);
        levelTxt.text = "Lv." + info.level;
        showHeroExp(0);
        HeroFoodItem[] foods = { food1, food2, food3 };
        for (int i = 0; i < foods.Length; i++)
        {
            foods[i].show(info, "food_" + (i + 1));
        }
    }

    /// <summary>
    /// Adds the experience of the food piled up since the last feeding to the hero's, against what
    /// the next level needs; a hero at the highest level has no next level.
    /// </summary>
    public void showHeroExp(long exp)
    {
        addExp += exp;
        hero_exp next = (hero_exp)Cache.HeroExpList[_selectInfo.level + 1];
        expTxt.text = "经验：" + (_selectInfo.exp + addExp) + (next != null ? "/" + next.getExp : "");
    }
}
