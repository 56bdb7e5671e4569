/// <summary>
/// Holds an int id with res and req strings; nothing parsed.
/// </summary>
public class league_donate
{
    public int id;
    public string res;
    public string req;
}
