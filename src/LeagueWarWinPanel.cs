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
        resTxt.text = "获得 " + ResInfo.str2text(res ?? "");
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
