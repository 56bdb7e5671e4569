/// <summary>
/// A hero's picture in its quality frame.
/// </summary>
public class HeroBox : BaseMonoBehaviour
{
    public UITexture head;
    public UISprite frame;

    public void show(string model, int appraise, bool showFrame = true)
    {
        gameObject.SetActive(true);
        Res.showHeadIcon(head, model, false);
        frame.gameObject.SetActive(showFrame);
        frame.spriteName = HeroConstants.getQualityBG(appraise);
    }
}
