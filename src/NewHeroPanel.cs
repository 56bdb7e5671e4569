/// <summary>
/// The new hero screen; the summon guide points at its change button.
/// </summary>
public class NewHeroPanel : BaseMonoBehaviour
{
    public UIButton changeBtn;
}
