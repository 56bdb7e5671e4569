using UnityEngine;

/// <summary>
/// What a strike on the stone brought in.
/// </summary>
public class LeagueWarWinPanel : BaseMonoBehaviour
{
    public UILabel resTxt;

    /// <summary>
    /// Shows the rewards ("sysid:num;..."); with autoHide set it goes again after three seconds.
    /// </summary>
    public void show(string res, bool autoHide)
    {
        string text = "";
        foreach (ItemInfo item in ResInfo.str2itemList(res ?? ""))
        {
            text += ItemConstants.getColorNameByQuality(item) + "x" + item.num + " ";
        }
        resTxt.text = "获得 " + text.Trim();
        gameObject.SetActive(true);
        CancelInvoke("hide");
        if (autoHide)
        {
            Invoke("hide", 3f);
        }
    }

    void hide()
    {
        gameObject.SetActive(false);
    }
}
