/// <summary>
/// Plain record with no logic; day is an int and res a raw string.
/// </summary>
public class card_collect_reward
{
    public int id;
    //0 为每日奖励, 1-7 为第几天
    public int day;
    public string desc;
    public string res;
}
