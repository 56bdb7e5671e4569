/// <summary>
/// Pairs an int id with req and res strings; nothing parsed.
/// </summary>
public class new_equip_exchange
{
    public int id;
    public string req;
    public string res;
}
