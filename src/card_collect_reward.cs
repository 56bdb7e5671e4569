public class card_collect_reward
{
    public int id;
}
