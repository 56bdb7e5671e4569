using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 活动数据: the events' state from the server. Daily activity: today's points, the chests
/// opened today and the point tasks.
/// </summary>
public class ActivityData : BaseData
{
    public class ActiveInfo
    {
        //今日活跃度
        public int point;
        //今日已开启的宝箱id
        public int[] box;
        //活跃任务 (ActiveList)
        public ArrayList getList;
    }

    /// <summary>
    /// A point task: done num times of max; its act_active row.
    /// </summary>
    public class ActiveList
    {
        public int id;
        public int num;
        public int max;
        public act_active actInfo;
    }

    public ActiveInfo activeInfo;

    /// <summary>
    /// Takes the ActActive_getinfo reply: {point, box: [id], list: [{id, num, max}]}.
    /// </summary>
    public void initActive(JsonData data)
    {
        activeInfo = new ActiveInfo();
        activeInfo.point = (int)data["point"];
        activeInfo.box = json2info<int[]>(data["box"]);
        activeInfo.getList = new ArrayList();
        for (int i = 0; i < data["list"].Count; i++)
        {
            ActiveList info = json2info<ActiveList>(data["list"][i]);
            info.actInfo = (act_active)CacheData.Instance.ActActiveList[info.id];
            activeInfo.getList.Add(info);
        }
    }

    /// <summary>
    /// The task whose points were given is done.
    /// </summary>
    public void updateActive(int id)
    {
        foreach (ActiveList info in activeInfo.getList)
        {
            if (info.id == id)
            {
                info.num = info.max;
            }
        }
    }

    // Events: top-up rewards, shop, cards and welfare offers

    /// <summary>
    /// 三年卡: state 0 not bought, 1 today's diamonds to claim, 2 claimed; the buyers' names.
    /// </summary>
    public class ActForever
    {
        public int state;
        public int end_time;
        public List<string> logList;
    }

    public class ActPayMoreInfo
    {
        public int id;
        public int max;
        public int num;
        public string res;
        public int state;
    }

    public class ActPayMore
    {
        public int start_time;
        public int end_time;
        public List<ActPayMoreInfo> payMoreList;
    }

    public class ActPayOnceInfo
    {
        public int id;
        public int amount;
        public string res;
        public int state;
    }

    public class ActPayOnce
    {
        public int start_time;
        public int end_time;
        public List<ActPayOnceInfo> payOnceList;
    }

    public class ActMallInfo
    {
        public int id;
        public string desc;
        public int total;
        public string req;
        public string res;
        public int num;
        public int max;
        public int discount;
    }

    public class ActMall
    {
        public int start_time;
        public int end_time;
        public List<ActMallInfo> actMallList;
    }

    public class ActHeroBankInfo
    {
        public int day;
        public string res;
        public int state;
        public int value;
    }

    public class ActHeroBank
    {
        public int start_time;
        public int end_time;
        public List<ActHeroBankInfo> heroBankList;
    }

    public class ActGoldHeroInfo
    {
        public int index;
        public int heroid;
        public string name;
        public string title;
        public string desc;
        public string res;
        public int state;
    }

    public class ActGoldHero
    {
        public int end_time;
        public List<ActGoldHeroInfo> actGoldHeroInfoList;
    }

    public class ActSpecialList
    {
        public int index;
        public string res;
        public string desc;
        public int gold;
        public int discount;
    }

    public class ActSpecialAct
    {
        public int end_time;
        public List<ActSpecialList> itemList;
    }

    /// <summary>
    /// 特价: the offer on sale (0 = all sold), the buyers of each offer {index: n}.
    /// </summary>
    public class ActSpecialInfo
    {
        public int index;
        public IDictionary count;
        public ActSpecialAct act;
    }

    /// <summary>
    /// 累计登录: the card level, the days logged in, what each day has given {day: "0".."3"}.
    /// </summary>
    public class ActManyGoldInfo
    {
        public int vip;
        public int days;
        public IDictionary list;
    }

    /// <summary>
    /// 限时周卡: the card bought, its reward taken, the VIP 1 gift taken, the first pay (2 = taken).
    /// </summary>
    public class ActTimeLimit
    {
        public int card;
        public int done;
        public int gift;
        public int firstpay;
    }

    public class ActCatchupInfo
    {
        public int level_hi;
        public int level;
    }

    /// <summary>
    /// A VIP card the player holds: days left (0 = for life), today's gift to claim (1).
    /// </summary>
    public class VipCard
    {
        public int id;
        public int expire;
        public int daily;
    }

    public ActForever actForever;
    public ActPayMore actPayMore;
    public ActPayOnce actPayOnce;
    public ActMall actMall;
    public ActHeroBank actHeroBank;
    public ActGoldHero actGoldHero;
    public ActSpecialInfo actSpecialInfo;
    public ActManyGoldInfo actManyGoldInfo;
    public ActTimeLimit actTimeLimit;
    public ActCatchupInfo actCatchupInfo;
    //首充提示
    public int firstTip;
    //持有的会员卡 {id: VipCard}
    public Hashtable vipCardList = new Hashtable();

    public void initActForever(JsonData data)
    {
        actForever = json2info<ActForever>(data);
    }

    public void initActPayMore(JsonData data)
    {
        actPayMore = json2info<ActPayMore>(data);
    }

    public void initActPayOnce(JsonData data)
    {
        actPayOnce = json2info<ActPayOnce>(data);
    }

    public void initActMall(JsonData data)
    {
        actMall = json2info<ActMall>(data);
    }

    public void initActHeroBank(JsonData data)
    {
        actHeroBank = json2info<ActHeroBank>(data);
    }

    public void initActGoldHero(JsonData data)
    {
        actGoldHero = json2info<ActGoldHero>(data);
    }

    /// <summary>
    /// Takes the ActSpecial_getinfo reply: {index, count: {index: n}, act: {end_time, itemList}}.
    /// </summary>
    public void initActSpecialInfo(JsonData data)
    {
        actSpecialInfo = new ActSpecialInfo();
        actSpecialInfo.index = (int)data["index"];
        actSpecialInfo.count = data["count"];
        actSpecialInfo.act = json2info<ActSpecialAct>(data["act"]);
    }

    public void initActManyGold(JsonData data)
    {
        actManyGoldInfo = new ActManyGoldInfo();
        actManyGoldInfo.vip = (int)data["vip"];
        actManyGoldInfo.days = (int)data["days"];
        actManyGoldInfo.list = data["list"];
    }

    public void initActTimeLimit(JsonData data)
    {
        actTimeLimit = json2info<ActTimeLimit>(data);
    }

    public void initActCatchup(JsonData data)
    {
        actCatchupInfo = json2info<ActCatchupInfo>(data);
    }

    /// <summary>
    /// Takes the held VIP cards: [{id, expire, daily}].
    /// </summary>
    public void initVipCard(JsonData data)
    {
        vipCardList.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            VipCard card = json2info<VipCard>(data[i]);
            vipCardList[card.id] = card;
        }
    }
}
