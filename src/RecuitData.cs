/// <summary>
/// 招募数据: how many tavern hold slots the player has bought.
/// </summary>
public class RecuitData : BaseData
{
    public int buyNum;
}
