/// <summary>
/// Plain record with no logic; icon, rmb and buy_max are ints that read zero unset.
/// </summary>
public class deposit
{
    public int id;
    public string name;
    public string des;
    public int icon;
    public int rmb;
    public int buy_max;
}
