using System.Collections;
using LitJson;

/// <summary>
/// 打卡数据: the check-in board of 25 days, from the login reply's "signIn" and each Sign_start
/// reply.
/// </summary>
public class SignInData : BaseData
{
    //当前轮数
    public int round;
    //今天是本轮第几天
    public int count;
    //本轮已补签次数
    public int add;
    //本轮已打卡的天
    public JsonData days;
    //已打卡的天 {"天": 1}
    public Hashtable list = new Hashtable();

    public void initData(JsonData data)
    {
        foreach (string key in data.Keys)
        {
            update(key, data[key]);
        }
    }

    public void init()
    {
        list.Clear();
        for (int i = 0; days != null && i < days.Count; i++)
        {
            list[days[i] + string.Empty] = 1;
        }
    }

    public bool getSignState(int day)
    {
        return list[day + string.Empty] != null && (int)list[day + string.Empty] == 1;
    }
}
