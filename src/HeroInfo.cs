/// <summary>
/// A hero the player owns; uid is its hero_info row.
/// </summary>
public class HeroInfo
{
    public int pid;
    public int uid;
    public string name;
    public int level;
    public int quality;
    public int exp;
    public int expLast;
    public int master;
    public int pos;
    public string mod;

    public hero_info baseInfo
    {
        get { return (hero_info)CacheData.Instance.HeroList[uid]; }
    }
}
