public class union_tournament_reward
{
    public int id;
}
