/// <summary>
/// Plain record with no logic; hero_req is a raw string and icon an int.
/// </summary>
public class hero_collect_info
{
    public int id;
    public int chapter;
    public string name;
    public int appraise;
    public int icon;
    public string hero_req;
}
