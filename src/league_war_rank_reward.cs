/// <summary>
/// Holds just an int id, with no logic.
/// </summary>
public class league_war_rank_reward
{
    public int id;
}
