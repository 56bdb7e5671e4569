/// <summary>
/// Plain record with no logic; ints read zero and strings null until assigned.
/// </summary>
public class act_meal
{
    public int id;
    //1 用餐(时段内可领), 2 在线奖励
    public int type;
    public int start_day;
    public int end_day;
    public string name;
    public string res;
    public int start_hour;
    public int end_hour;
    //在线分钟数
    public int online;
}
