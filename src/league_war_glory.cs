/// <summary>
/// Plain record of two ints and two strings, without methods.
/// </summary>
public class league_war_glory
{
    public int id;
    public int glory_num;
    public string name;
    public string icon;
}
