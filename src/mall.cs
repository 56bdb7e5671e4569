/// <summary>
/// Plain record with no logic; buy_value and buy_money are strings, buy_max an int.
/// </summary>
public class mall
{
    public int rank;
    public int id;
    public string name;
    public string des;
    public string buy_value;
    public string sp_icon;
    public int buy_max;
    public string buy_money;
}
