using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 冒险: the adventure's stages (rows of the main table), the highest one opened, the one the
/// player explores and the events crossed in it.
/// </summary>
public class AdventureData : BaseData
{
    /// <summary>
    /// The highest stage opened.
    /// </summary>
    public int openid;

    /// <summary>
    /// The stage the player explores.
    /// </summary>
    public int id;

    /// <summary>
    /// The events crossed in that stage.
    /// </summary>
    public int cross;

    public main nowMain
    {
        get { return Cache.mainList[id] as main; }
    }

    public int getCrossCount()
    {
        return cross;
    }

    /// <summary>
    /// The stages of an area, by id.
    /// </summary>
    public ArrayList getMapList(int areaId)
    {
        ArrayList list = new ArrayList();
        foreach (main info in Cache.mainList.Values)
        {
            if (info.area_id == areaId)
                list.Add(info);
        }
        list.Sort(Comparer<object>.Create((a, b) => ((main)a).id - ((main)b).id));
        return list;
    }

    /// <summary>
    /// An area as its first stage gives it (level range, site).
    /// </summary>
    public main getAreaInfo(int areaId)
    {
        ArrayList list = getMapList(areaId);
        return list.Count > 0 ? list[0] as main : null;
    }

    /// <summary>
    /// The stage entered: the start reply's id and crossed events.
    /// </summary>
    public void changeCurrent(JsonData data)
    {
        initData(data);
    }
}
