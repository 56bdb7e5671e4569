public class arena_rank_reward
{
    public int id;
}
