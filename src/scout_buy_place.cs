/// <summary>
/// Pairs an int num with a req string, no logic.
/// </summary>
public class scout_buy_place
{
    public int num;
    public string req;
}
