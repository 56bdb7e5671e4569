/// <summary>
/// Plain record of an id, name and four int amounts, unchecked.
/// </summary>
public class pay_info
{
    public int id;
    public string name;
    public int price;
    public int days;
    public int gold_now;
    public int gold_day;
}
