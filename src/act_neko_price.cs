/// <summary>
/// Single int id record with no behavior.
/// </summary>
public class act_neko_price
{
    public int id;
}
