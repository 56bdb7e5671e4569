/// <summary>
/// Plain record with no logic; its strings stay null and ints zero until set.
/// </summary>
public class act_active_day
{
    public int id;
    public string menu;
    public string time_desc;
    public int open_level;
    public string desc;
    public string reward_icon;
}
