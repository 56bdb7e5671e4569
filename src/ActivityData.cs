using System.Collections;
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
}
