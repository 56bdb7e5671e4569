/// <summary>
/// Holds an int id plus req_1 and req_10 strings; no methods.
/// </summary>
public class summon_info
{
    public int id;
    public string req_1;
    public string req_10;
}
