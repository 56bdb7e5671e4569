/// <summary>
/// Single int num field with no logic; defaults to zero.
/// </summary>
public class act_goblin_shop_refresh
{
    public int num;
}
