/// <summary>
/// Plain record of an id, name, int area and battle_bg string.
/// </summary>
public class league_war_city
{
    public int id;
    public string name;
    public int area;
    public string battle_bg;
}
