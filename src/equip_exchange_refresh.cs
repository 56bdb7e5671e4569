/// <summary>
/// Single int num field with no logic.
/// </summary>
public class equip_exchange_refresh
{
    public int num;
}
