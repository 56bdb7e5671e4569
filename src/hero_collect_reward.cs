/// <summary>
/// Single int id field with no behavior.
/// </summary>
public class hero_collect_reward
{
    public int id;
}
