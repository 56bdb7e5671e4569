/// <summary>
/// Holds one int id; defaults to zero.
/// </summary>
public class league_war_event
{
    public int id;
}
