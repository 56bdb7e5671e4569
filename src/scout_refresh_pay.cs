/// <summary>
/// Holds an int num and a req string, nothing more.
/// </summary>
public class scout_refresh_pay
{
    public int num;
    public string req;
}
