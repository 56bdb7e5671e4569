/// <summary>
/// A hero's picture in its quality frame.
/// </summary>
public class HeroBox : BaseMonoBehaviour
{
    public UITexture head;
    public UISprite frame;
    //勇者形象
    public BaseAvatar avatar;

    public void show(string model, int appraise, bool showFrame = true)
    {
        gameObject.SetActive(true);
        Res.showHeadIcon(head, model, false);
        frame.gameObject.SetActive(showFrame);
        frame.spriteName = HeroConstants.getQualityBG(appraise);
    }

    /// <summary>
    /// A hero card: the picture of the hero its loot_id ("hero:uid") names.
    /// </summary>
    public void show(ItemInfo card, bool showFrame)
    {
        hero_info info = HeroConstants.getHeroInfo(System.Convert.ToInt32(StringUtil.Split(card.baseInfo.loot_id, ":")[1]));
        show(info.model, info.appraise, showFrame);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
