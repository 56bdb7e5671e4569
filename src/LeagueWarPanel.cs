/*
 * Runs the league war map. On enable it registers its handlers and asks for the war info, and each
 * reply reloads Data.leagueWar and its battle. The info reply places or refreshes one city point
 * per map entry, reusing points by city id. The enter reply shows the battle view. Each point is
 * given the confirm panel, so entering a battle always goes through it.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 国战: the war map with its cities, and the battle of the city entered.
/// </summary>
public class LeagueWarPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    public GameObject map;
    public LeagueCityPoint cityPoint;
    public LeagueWarOKPanel warOkPanel;
    public LeagueBattleWar battle;
    Dictionary<int, LeagueCityPoint> points = new Dictionary<int, LeagueCityPoint>();

    void Awake()
    {
        UIEventListener.Get(returnBtn).onClick = onClick;
        cityPoint.gameObject.SetActive(false);
        battle.gameObject.SetActive(false);
        // The battle finds its city list beside it; both wait hidden.
        transform.Find("WarListPanel").gameObject.SetActive(false);
        // Each side has four places, found by child names such as "left0" to "left3" under the
        // battle.
        battle.leftShow = slots("left");
        battle.rightShow = slots("right");
    }

    /// <summary>
    /// The battle's places for the players of one side (left: the attackers).
    /// </summary>
    WarPlayerItem[] slots(string side)
    {
        WarPlayerItem[] list = new WarPlayerItem[4];
        for (int i = 0; i < list.Length; i++)
        {
            list[i] = battle.transform.Find(side + i).GetComponent<WarPlayerItem>();
        }
        return list;
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.League_getWarInfo, onWarInfo);
        Socket.addCallBack(CMD.League_enterWar, onEnterWar);
        // The request goes out after both handlers are registered.
        Socket.Send(CMD.League_getWarInfo, null, null);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.League_getWarInfo, onWarInfo);
        Socket.removeCallBack(CMD.League_enterWar, onEnterWar);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.hideLeagueWar();
    }

    void onWarInfo(JsonData msg)
    {
        Data.leagueWar.initData(msg["data"]);
        Data.leagueWar.initBattle();
        foreach (LeagueWarData.Map info in Data.leagueWar.mapList)
        {
            LeagueCityPoint point;
            // points outlives disable, so reopening the panel refreshes the existing points
            // instead of adding copies.
            if (!points.TryGetValue(info.id, out point))
            {
                GameObject go = NGUITools.AddChild(map, cityPoint.gameObject);
                go.name = "city" + info.id;
                go.SetActive(true);
                point = go.GetComponent<LeagueCityPoint>();
                point.warOkPanel = warOkPanel;
                points[info.id] = point;
            }
            point.show(info);
        }
    }

    void onEnterWar(JsonData msg)
    {
        Data.leagueWar.initData(msg["data"]);
        Data.leagueWar.initBattle();
        battle.show();
    }
}
