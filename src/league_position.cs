/// <summary>
/// Plain record whose key field, position, is a string; max is the only int.
/// </summary>
public class league_position
{
    public string position;
    public string name;
    public string reward;
    public string desc;
    public int max;
}
