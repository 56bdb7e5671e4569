using UnityEngine;

/// <summary>
/// The plunder of the nations' war points, open in the plunder windows of the day.
/// </summary>
public class LeagueWarScorePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UILabel timeTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    public void show()
    {
        setting_info plunderTime = (setting_info)Cache.SettingInfo["league_war_plunder_time"];
        timeTxt.text = "抢夺时间：" + plunderTime.value.Replace(",", "  ");
        gameObject.SetActive(true);
    }
}
