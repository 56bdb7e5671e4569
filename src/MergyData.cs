using System.Collections;
using LitJson;

/// <summary>
/// 打造与酒馆: the forge log, the luck of each tier and slot, and the tavern's offers and hold slots.
/// </summary>
public class MergyData : BaseData
{
    /// <summary>
    /// The luck of one tier and slot: key is the quality the luck bar leads to, value the luck.
    /// </summary>
    public class Map
    {
        public int key;
        public int value;
    }

    /// <summary>
    /// A hero the tavern offers (status 0 open, 1 exchanged, 2 held) or holds in slot id until expire.
    /// </summary>
    public class THeroInfo
    {
        public int id;
        public int uid;
        public int price;
        public int per;
        public int status;
        public int expire;
    }

    public class TavernInfo
    {
        public int room_max;
        public int flush_hero_num;
        public JsonData negotiate;
        public JsonData players;
        public SortedList negotiateList = new SortedList();
        public ArrayList playersList = new ArrayList();

        /// <summary>
        /// Builds the offers, and the held heroes by slot (the slot is their place in negotiate).
        /// </summary>
        public void init()
        {
            playersList.Clear();
            for (int i = 0; players != null && i < players.Count; i++)
                playersList.Add(CacheData.json2info<THeroInfo>(players[i]));
            for (int i = 0; negotiate != null && i < negotiate.Count; i++)
            {
                THeroInfo info = CacheData.json2info<THeroInfo>(negotiate[i]);
                info.id = i;
                negotiateList[i] = info;
            }
        }
    }

    public ArrayList composeInfoList = new ArrayList();
    public Hashtable MapList = new Hashtable();
    public TavernInfo tavernInfo;

    public void initComposeList(JsonData logs)
    {
        composeInfoList.Clear();
        for (int i = 0; i < logs.Count; i++)
            composeInfoList.Add(logs[i].ToString());
    }

    /// <summary>
    /// Takes the luck of each tier and slot, keyed "step_type".
    /// </summary>
    public void initMapList(JsonData show)
    {
        MapList.Clear();
        foreach (string key in show.Keys)
            MapList[key] = json2info<Map>(show[key]);
    }

    public void initTavernInfo(JsonData data)
    {
        if (tavernInfo == null)
            tavernInfo = new TavernInfo();
        tavernInfo.room_max = (int)data["room_max"];
        tavernInfo.flush_hero_num = (int)data["flush_hero_num"];
        tavernInfo.negotiate = data["negotiate"];
        tavernInfo.players = data["players"];
    }
}
