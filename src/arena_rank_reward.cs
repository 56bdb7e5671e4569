/// <summary>
/// Plain record pairing start_rank and end_rank with arena_id and a res string; their order is not
/// enforced.
/// </summary>
public class arena_rank_reward
{
    public int id;
    public int arena_id;
    public int start_rank;
    public int end_rank;
    public string res;
}
