/// <summary>
/// Plain record where buy_num is a string, not an int, next to num and req.
/// </summary>
public class league_war_life
{
    public int num;
    public string buy_num;
    public string req;
}
