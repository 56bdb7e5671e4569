using System.Collections;
using LitJson;

/// <summary>
/// 秘境: the mystery realm's floors, the team's cell on the dice board, the dice and the last
/// automatic run.
/// </summary>
public class MysteryData : BaseData
{
    /// <summary>
    /// One step of an automatic run: the dice point and what it gave.
    /// </summary>
    public class AutoList
    {
        public int point;
        public string res;
    }

    /// <summary>
    /// The highest floor cleared.
    /// </summary>
    public int maxid;

    /// <summary>
    /// The floor the realm opens at.
    /// </summary>
    public int id;

    /// <summary>
    /// The event ids of the floor's cells, in order (0 an empty cell).
    /// </summary>
    public JsonData events;

    /// <summary>
    /// The steps of the last automatic run.
    /// </summary>
    public JsonData list;

    public int done;
    public int payUsed;
    public int point;
    public int num;
    public int auto;
    public int expireTime;
    public int first;
    public int state;
    public string give;
    public JsonData effect;
    public bool isGuide;
    public int nowGuide;

    public dungeon now;
    public ArrayList eventList = new ArrayList();
    public ArrayList autoList = new ArrayList();
    public int total;
    public int oldposition;

    private int _position;

    /// <summary>
    /// The team's cell; a new value keeps the one before as oldposition.
    /// </summary>
    public int position
    {
        get { return _position; }
        set
        {
            oldposition = _position;
            _position = value;
        }
    }

    /// <summary>
    /// The floor and its cells from the reply's id and events.
    /// </summary>
    public void init()
    {
        Init = true;
        now = (dungeon)Cache.DungeonList[id];
        eventList.Clear();
        foreach (JsonData eventId in events)
            eventList.Add(Cache.DungeonEventList[(int)eventId]);
        total = eventList.Count;
        oldposition = position;
    }

    public void initAutoInfo()
    {
        autoList.Clear();
        foreach (JsonData step in list)
            autoList.Add(json2info<AutoList>(step));
    }

    /// <summary>
    /// A fight ahead of the team bars the way until it is won.
    /// </summary>
    public bool checkBlock(int pos)
    {
        dungeon_event info = (dungeon_event)eventList[pos];
        return pos > position && (info.id == 2 || info.type == 1);
    }
}
