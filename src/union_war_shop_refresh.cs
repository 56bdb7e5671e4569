/// <summary>
/// Single int num field with no logic.
/// </summary>
public class union_war_shop_refresh
{
    public int num;
}
