using LitJson;

/// <summary>
/// 角色数据
/// </summary>
public class RoleData : BaseData
{
    public string uid;
    public string role_name;
    public int level;
    public int exp;
    public int vip;
    public int gold;
    public int ticket;
    public long coin;
    public string mod;
    public string channel;
    public int league_id;
    //联盟职位,比武报名提示
    public int union_pos;
    public int union_race;
    public string union_id;
    public int server_id;
    public string server_name;
    public string zone_id;
    public string zone_name;
    //服务器时间,开服时间,开服天数
    public int server_time;
    public int open_time;
    public int server_day;
    public int local_time;
    public long record_server_time;
    public int rename_num;
    public int league_change;
    public string sign;
    public bool isGm;
    public bool isSuper;
    public int fight_max;
    public int rich_maxid;
    public int cpi;
    public int arena_point;
    public int hero_soul;
    //日常活跃提示数
    public int act_active;
    //今日已打卡
    public int signin;
    //双倍采矿次数
    public int union_war_double;
    public int summon_soul;

    /// <summary>
    /// Takes the role's fields from the login reply; the fields it lacks keep their values.
    /// </summary>
    public void initData(JsonData data)
    {
        foreach (string key in data.Keys)
        {
            if (data[key] != null)
                update(key, data[key]);
        }
    }
    //注册时间; 三年卡, 特价, 限时周卡活动开启
    public int reg_time;
    public int act_forever;
    public int act_special;
    public int act_timelimit;
    // nation: tip counts of the honours box, prayer, boss, donation; war tips; contribution, medals
    public int league_gift;
    public int league_pray;
    public int league_boss;
    public int league_donate;
    public int glory_get;
    public int city_get;
    public int league_auto;
    public int league_point;
    public int league_medal;
    //名字颜色的品质
    public int quality;
    //魔女活动类型, 0 为没有
    public int mgirl_type;
    //用餐活动提示
    public int act_meal;

    public void init()
    {
        CacheData.Instance.flashHeroList();
    }

    /// <summary>
    /// A hero that the server added on a later day is new from that day until its exchange ends.
    /// </summary>
    public bool checkNewHero(hero_info info)
    {
        return info.server_day > 1 && server_day >= info.server_day && server_day < info.server_day + info.exchange_day;
    }

    public bool checkExchangeHero(hero_info info)
    {
        return info.exchange_day > 0 && server_day >= info.server_day && server_day < info.server_day + info.exchange_day;
    }
}
