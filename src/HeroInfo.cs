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
    public int cpi;
    public int upgrade_level;
    public int skill_level;
    public int wake_level;
    public int star_step;
    public int gem_wake;
    public int gem_level;
    public int gem_cpi;
    public int level_bonus_cpi;
    public int atk;

    /// <summary>
    /// The stars lit on the hero's current ring: five to a ring, star_step rings full.
    /// </summary>
    public int getWakeLevel()
    {
        return wake_level - star_step * 5;
    }
}
