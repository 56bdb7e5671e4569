/// <summary>
/// Plain record of an int id and three strings, no logic.
/// </summary>
public class league_info
{
    public int id;
    public string name;
    public string short_name;
    public string desc;
}
