/// <summary>
/// Plain record of day and rank spans plus a res string; no ordering between starts and ends is
/// enforced.
/// </summary>
public class ladder_rank_reward
{
    public int id;
    public int ladder_rank;
    public int start_day;
    public int end_day;
    public int start_rank;
    public int end_rank;
    public string res;
}
