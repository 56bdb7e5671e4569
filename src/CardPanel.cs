using UnityEngine;

/// <summary>
/// A hero's card: picture, name and class, over the screen that opened it.
/// </summary>
public class CardPanel : BaseMonoBehaviour
{
    public HeroBox heroBox;
    public UILabel nameTxt;
    public UISprite classSp;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    public void show(hero_info info)
    {
        gameObject.SetActive(true);
        heroBox.show(info.model, info.appraise, true);
        nameTxt.text = HeroConstants.getHeroName(info);
        classSp.spriteName = HeroConstants.getClassStr(info);
    }
}
