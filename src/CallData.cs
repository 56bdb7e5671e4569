using LitJson;

/// <summary>
/// 招募数据: the free draws, draw counts and next free time of the two summons (1 coin, 2 diamond),
/// and the summon gifts (0 not yet, 1 to claim, 2 claimed).
/// </summary>
public class CallData : BaseData
{
    public JsonData info;
    public int freenum_1;
    public int freenum_2;
    public int ensure_1;
    public int ensure_2;
    public int num_2_1;
    public int num_2_10;
    public int expire;
    public int daily;
    public int weekend;
    public int charge;
    public int all;
    public int all_num;

    /// <summary>
    /// The reply of a draw: the drawn heroes as list {uid: "1" if already owned}.
    /// </summary>
    public class CallStartInfo
    {
        public int type;
        public int batch;
        public int freenum;
        public int ensure;
        public int num;
        public int expire;
        public JsonData list;
    }

    public void initData(JsonData data)
    {
        info = data;
    }

    /// <summary>
    /// Takes the fields from the info; the fields it lacks keep their values.
    /// </summary>
    public void init()
    {
        foreach (string key in info.Keys)
        {
            if (info[key] != null)
                update(key, info[key]);
        }
    }
}
