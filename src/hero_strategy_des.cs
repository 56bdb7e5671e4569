/// <summary>
/// Holds one int id and no methods.
/// </summary>
public class hero_strategy_des
{
    public int id;
}
