using LitJson;
using UnityEngine;

/// <summary>
/// The adventure screen: the stage the player explores, its dungeon type (normal or nightmare)
/// and the scrolling screen messages that the settings turn on or off.
/// </summary>
public class AdventruePanel : BaseMonoBehaviour
{
    public GameObject screenMsg;
    public UILabel titleTxt;
    public AdventrueGroup adventrueGroup;

    public void closeScreen()
    {
        screenMsg.SetActive(false);
    }

    public void openScreen()
    {
        screenMsg.SetActive(true);
    }

    /// <summary>
    /// Shows the stage that Data.adventure holds.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
        main info = Data.adventure.nowMain;
        titleTxt.text = info.site + " Lv." + info.level_limit;
    }

    /// <summary>
    /// Asks to enter a stage ({id}); the start reply brings the stage (the world map's
    /// stage select takes it).
    /// </summary>
    public void checkEnterMap(JsonData data)
    {
        Socket.Send(CMD.RoleExplore_start, data);
    }
}
