/*
 * A clickable hero portrait cell. show fills the portrait, weapon-type sprite, name, class sprite
 * and new/king markers from a hero_info, and a click opens the card panel for whichever hero_info
 * show last received.
 */
using UnityEngine;

public class HeroListHeadItem : BaseMonoBehaviour
{

    public UISprite major;
    public UISprite classSign;
    public HeroBox hero;
    public UILabel nameTxt;
    public GameObject newSign;
    public GameObject kingSign;
    public hero_info info;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        main.showCardPanel(info);
    }
    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }
    /// <summary>
    /// With a null hinfo only the portrait and weapon sprite are hidden, and the name and markers
    /// keep their earlier values.
    /// </summary>
    public void show(hero_info hinfo, bool isMovie = false)
    {
        info = hinfo;

        hero.gameObject.SetActive(info != null);
        major.gameObject.SetActive(info != null);
        if (info == null) return;

        hero.show(info.model, info.appraise, isMovie);
        major.spriteName = "type" + info.weapon_type;
        nameTxt.text = HeroConstants.getHeroName(hinfo);
        newSign.SetActive(hinfo.is_new == 1);
        kingSign.SetActive(hinfo.king_limit == 1);
        classSign.spriteName = HeroConstants.getClassStr(hinfo);
    }
}
