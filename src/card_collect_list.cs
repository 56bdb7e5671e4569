/// <summary>
/// Plain record with no logic; end_day is a string, so comparing it with the 1000 threshold needs
/// parsing first.
/// </summary>
public class card_collect_list
{
    public int id;
    public string name;
    public string icon;
    public string model;
    public string image;
    public string desc;
    public string desc_1;
    public string desc_2;
    //活动天数, 1000 及以上为永久
    public string end_day;
    public int star;
    public int type;
}
