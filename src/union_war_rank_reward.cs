/// <summary>
/// Holds just an int id, defaulting to zero.
/// </summary>
public class union_war_rank_reward
{
    public int id;
}
