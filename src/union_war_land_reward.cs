/// <summary>
/// Single int id record with no behavior.
/// </summary>
public class union_war_land_reward
{
    public int id;
}
