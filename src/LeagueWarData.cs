using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 国战数据: the war map, the battle of the city the player is in, its two sides and its top five.
/// </summary>
public class LeagueWarData : BaseData
{
    /// <summary>
    /// A city on the war map: its fight is on while status is 1; defend is the nation holding it.
    /// </summary>
    public class Map
    {
        public int id;
        public int status;
        public int defend;
        public league_war_city city;
    }

    /// <summary>
    /// The city whose battle the player is in: the attacking and defending nations and their kills.
    /// </summary>
    public class CityInfo
    {
        public int id;
        public int attack;
        public int defend;
        public int attack_kill;
        public int defend_kill;
        public league_war_city city;
    }

    /// <summary>
    /// A player on the battlefield.
    /// </summary>
    public class Enemy
    {
        public string uid;
        public string role_name;
        public string mod;
        public int quality;
        public int league_id;
    }

    /// <summary>
    /// One of the battle's top five.
    /// </summary>
    public class RankPlayerInfo
    {
        public string uid;
        public string role_name;
        public string mod;
        public int quality;
        public int score;
        public int pos;
        public int league_id;
        public string league_short;
    }

    private static readonly string[] leagueColors = { "ffffff", "ff3c3c", "3cb4ff", "3cff5a" };

    //自己的国家,挂机,今天0点
    public int league;
    public int auto;
    public int today_time;
    //国战次数,今日已买旗帜次数,冷却结束时间,必杀值,士气,伤害加成
    public int num;
    public int life_num;
    public int cd;
    public int super;
    public int morale;
    public int hurt;
    //上次攻击所得,攻击时间
    public string res;
    public int startTime;
    //回复中的地图,战场和双方,由initBattle读出
    public JsonData map;
    public JsonData war;
    public JsonData attack_list;
    public JsonData defend_list;
    public JsonData top;

    public List<Map> mapList = new List<Map>();
    public CityInfo cityInfo = new CityInfo();
    public ArrayList attackList = new ArrayList();
    public ArrayList defendList = new ArrayList();
    public List<RankPlayerInfo> topList = new List<RankPlayerInfo>();

    /// <summary>
    /// Reads the map, the battle's city, its two sides and its top five from the reply that
    /// initData took; what the reply did not carry stays as it was.
    /// </summary>
    public void initBattle()
    {
        if (map != null)
        {
            mapList.Clear();
            for (int i = 0; i < map.Count; i++)
            {
                Map info = json2info<Map>(map[i]);
                info.city = (league_war_city)Cache.LeagueWarCityList[info.id];
                mapList.Add(info);
            }
            map = null;
        }
        if (war != null)
        {
            cityInfo = json2info<CityInfo>(war);
            cityInfo.city = (league_war_city)Cache.LeagueWarCityList[cityInfo.id];
            war = null;
        }
        if (attack_list != null)
        {
            attackList = enemyList(attack_list);
            attack_list = null;
        }
        if (defend_list != null)
        {
            defendList = enemyList(defend_list);
            defend_list = null;
        }
        if (top != null)
        {
            initTopData(top);
            top = null;
        }
    }

    private ArrayList enemyList(JsonData list)
    {
        ArrayList result = new ArrayList();
        for (int i = 0; i < list.Count; i++)
        {
            result.Add(json2info<Enemy>(list[i]));
        }
        return result;
    }

    public void initTopData(JsonData list)
    {
        topList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            topList.Add(json2info<RankPlayerInfo>(list[i]));
        }
    }

    /// <summary>
    /// A player who entered the battlefield joins the side of the nation they fight for.
    /// </summary>
    public Enemy joinEnemy(JsonData data)
    {
        Enemy info = json2info<Enemy>(data);
        (info.league_id == cityInfo.attack ? attackList : defendList).Add(info);
        return info;
    }

    /// <summary>
    /// A text in its nation's colour.
    /// </summary>
    public string getLeagueColorStr(int league_id, string str)
    {
        return "[" + leagueColors[league_id % leagueColors.Length] + "]" + str + "[-]";
    }
}
