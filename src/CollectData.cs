using System.Collections;
using LitJson;

/// <summary>
/// 图鉴: the hero cards mounted in the slots of each collection entry (hero_collect_info).
/// </summary>
public class CollectData : BaseData
{
    private Hashtable mounted = new Hashtable();

    /// <summary>
    /// Takes the mounted slots {entry id: [pos, ...]}.
    /// </summary>
    public void initData(JsonData json)
    {
        mounted.Clear();
        foreach (string id in json.Keys)
        {
            for (int i = 0; i < json[id].Count; i++)
                mounted[id + ":" + json[id][i]] = true;
        }
        Init = true;
    }

    /// <summary>
    /// A Collect_set that the server took: type 1 mounts the slot's card, 2 takes it off.
    /// </summary>
    public void set(int type, int id, int pos)
    {
        if (type == 1)
            mounted[id + ":" + pos] = true;
        else
            mounted.Remove(id + ":" + pos);
    }

    public bool checkHas(int id, int pos)
    {
        return mounted.Contains(id + ":" + pos);
    }

    /// <summary>
    /// Every slot of the entry holds its card.
    /// </summary>
    public bool isDone(hero_collect_info info)
    {
        string[] cards = StringUtil.Split(info.hero_req, ",");
        for (int pos = 1; pos <= cards.Length; pos++)
        {
            if (!checkHas(info.id, pos))
                return false;
        }
        return true;
    }

    /// <summary>
    /// An empty slot of the entry whose card is in the bag.
    /// </summary>
    public bool canTip(hero_collect_info info)
    {
        string[] cards = StringUtil.Split(info.hero_req, ",");
        for (int pos = 1; pos <= cards.Length; pos++)
        {
            if (!checkHas(info.id, pos) && UnitySingleton<DataManager>.Instance.bag.getItemCount(cards[pos - 1]) > 0)
                return true;
        }
        return false;
    }
}
