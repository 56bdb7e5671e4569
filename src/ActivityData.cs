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

    // Lucky-draw event

    /// <summary>
    /// A wish on the wish wall: its theme (1 health, 2 study, 3 love), text and who wrote it.
    /// </summary>
    public class LuckCardWishInfo
    {
        public int type;
        public string text;
        public string role_name;
        public int quality;
    }

    /// <summary>
    /// The draw of today: the pay item of the next draw (0 when the day's draws are used up), its
    /// least reward, the participants, the wish wall and the log lines.
    /// </summary>
    public class LuckCardInfo
    {
        public int pay_id;
        public string res;
        public string res_extra;
        public int count;
        public List<LuckCardWishInfo> wishList;
        public List<string> logsList;
    }

    public LuckCardInfo luckCard;

    /// <summary>
    /// Takes the LuckCard_getinfo reply: {pay_id, res, res_extra, count, wish: [{type, text,
    /// role_name, quality}], logs: [text]}.
    /// </summary>
    public void initLuckCard(JsonData data)
    {
        luckCard = json2info<LuckCardInfo>(data);
        luckCard.wishList = json2info<List<LuckCardWishInfo>>(data["wish"]);
        luckCard.logsList = json2info<List<string>>(data["logs"]);
    }

    // Witch challenge

    /// <summary>
    /// The witch event: its kind (1 gold … 5 festival), today's tries, the buys of each level
    /// ("1" tries, "2"/"3" books), the characters held and their texts by slot "1".."4", the
    /// exchange's need and reward, the rewards and witches of the three levels, the levels that
    /// can be swept, and its times.
    /// </summary>
    public class ActMagicGirlInfo
    {
        public int type;
        public int num;
        public string exchange_req;
        public string exchange_res;
        public string res_1;
        public string res_2;
        public string res_3;
        public string npc_1;
        public string npc_2;
        public string npc_3;
        public int start_time;
        public int end_time;
        public int close_time;
        public Hashtable buyList;
        public Hashtable itemsList;
        public Hashtable charsList;
        public List<int> girlsList;
    }

    public ActMagicGirlInfo actMagicGirl;

    /// <summary>
    /// Takes the ActMagicalGirl_getinfo reply: the fields above, with buy, items and chars as
    /// objects by slot and girls as the list of sweepable levels.
    /// </summary>
    public void initActMagicGirl(JsonData data)
    {
        actMagicGirl = json2info<ActMagicGirlInfo>(data);
        actMagicGirl.buyList = new Hashtable(json2info<Dictionary<string, int>>(data["buy"]));
        actMagicGirl.itemsList = new Hashtable(json2info<Dictionary<string, int>>(data["items"]));
        actMagicGirl.charsList = new Hashtable(json2info<Dictionary<string, string>>(data["chars"]));
        actMagicGirl.girlsList = json2info<List<int>>(data["girls"]);
    }

    // Meal event

    /// <summary>
    /// Today's minutes online and the rows already claimed.
    /// </summary>
    public class MealInfo
    {
        public int online;
        public List<int> getList;
    }

    public MealInfo mealInfo;

    /// <summary>
    /// Takes the ActMeal_getinfo reply: {online, get: [id]}.
    /// </summary>
    public void initMeal(JsonData data)
    {
        mealInfo = new MealInfo();
        mealInfo.online = (int)data["online"];
        mealInfo.getList = json2info<List<int>>(data["get"]);
    }

    public bool checkMealGet(int id)
    {
        return mealInfo.getList.Contains(id);
    }

    // Ranking activity

    /// <summary>
    /// One board of the ranking activity: its title, text and the player's rank (0 not ranked).
    /// </summary>
    public class RankInfo
    {
        public int id;
        public string title;
        public string desc;
        public int rank;
    }

    /// <summary>
    /// The chest of a rank range on a board.
    /// </summary>
    public class ActBoxInfo
    {
        public int id;
        public int min;
        public int max;
        public string res;
    }

    /// <summary>
    /// The activity's times and chests by board id.
    /// </summary>
    public class ActRankAct
    {
        public int start_time;
        public int end_time;
        public Dictionary<int, List<ActBoxInfo>> box;
    }

    public class ActRankInfo
    {
        public ActRankAct act;
        public List<RankInfo> rankList;
    }

    public ActRankInfo actRank;

    /// <summary>
    /// Takes the ranking activity of the role's info: {act: {start_time, end_time, box: {board id:
    /// [{id, min, max, res}]}}, list: [{id, title, desc, rank}]}.
    /// </summary>
    public void initActRank(JsonData data)
    {
        actRank = new ActRankInfo();
        actRank.act = new ActRankAct();
        actRank.act.start_time = (int)data["act"]["start_time"];
        actRank.act.end_time = (int)data["act"]["end_time"];
        actRank.act.box = new Dictionary<int, List<ActBoxInfo>>();
        foreach (string key in data["act"]["box"].Keys)
        {
            actRank.act.box[System.Convert.ToInt32(key)] = json2info<List<ActBoxInfo>>(data["act"]["box"][key]);
        }
        actRank.rankList = json2info<List<RankInfo>>(data["list"]);
    }

    // Card collection

    /// <summary>
    /// A card event in the list: its end (0 once it has ended), whether it ends soon, and its badge.
    /// </summary>
    public class CardCollectListInfo
    {
        public int id;
        public int end_time;
        public int urgent;
        public int tips;
    }

    /// <summary>
    /// The chosen card event: today's daily gift taken (1), the check-in day (1-7), the days
    /// claimed, and whether the card is done (1).
    /// </summary>
    public class CardCollectCardInfo
    {
        public int id;
        public int daily;
        public int day;
        public List<int> dayList;
        public int done;
    }

    public class CardCollectInfo
    {
        public List<CardCollectListInfo> mainList;
        public CardCollectCardInfo cardInfo;
    }

    public CardCollectInfo cardCollect;

    /// <summary>
    /// Takes the ActCollectCard_getinfo reply: {list: [event], card: the first event's card}.
    /// </summary>
    public void initCardCollect(JsonData data)
    {
        cardCollect = new CardCollectInfo();
        cardCollect.mainList = json2info<List<CardCollectListInfo>>(data["list"]);
        initCardCollectCard(data["card"]);
    }

    /// <summary>
    /// Takes a card of the _card, _gift and _dailyGift replies: {id, daily, day, dayList, done}.
    /// </summary>
    public void initCardCollectCard(JsonData data)
    {
        cardCollect.cardInfo = json2info<CardCollectCardInfo>(data);
    }
}
