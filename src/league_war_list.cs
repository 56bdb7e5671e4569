/// <summary>
/// Single int id field with no behavior.
/// </summary>
public class league_war_list
{
    public int id;
}
