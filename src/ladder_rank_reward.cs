public class ladder_rank_reward
{
    public int id;
}
