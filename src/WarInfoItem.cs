using UnityEngine;

/// <summary>
/// The battle's city and how often each side has struck the other's stone.
/// </summary>
public class WarInfoItem : BaseMonoBehaviour
{
    public UILabel cityTxt, attackTxt, defendTxt;

    public void show(LeagueWarData.CityInfo info)
    {
        cityTxt.text = info.city.name;
        attackTxt.text = Data.leagueWar.getLeagueColorStr(info.attack, "进攻方") + "击杀：" + info.attack_kill;
        defendTxt.text = Data.leagueWar.getLeagueColorStr(info.defend, "防守方") + "击杀：" + info.defend_kill;
    }
}
