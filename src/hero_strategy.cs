/// <summary>
/// Single int id record with no logic.
/// </summary>
public class hero_strategy
{
    public int id;
}
