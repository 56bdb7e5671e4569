using LitJson;

/// <summary>
/// 商城数据: how many times each shop row (mall item or diamond pack, by id) was bought today.
/// </summary>
public class MallData : BaseData
{
    private JsonData buyList;

    /// <summary>
    /// Takes today's counts: {id: count}.
    /// </summary>
    public void initData(JsonData data)
    {
        buyList = data;
        Init = true;
    }

    public int getBuyCount(int id)
    {
        string key = id.ToString();
        return buyList.Keys.Contains(key) ? (int)buyList[key] : 0;
    }
}
