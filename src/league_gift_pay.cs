/// <summary>
/// Holds an int num and a req string, without logic.
/// </summary>
public class league_gift_pay
{
    public int num;
    public string req;
}
