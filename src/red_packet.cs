/// <summary>
/// Holds an int id and a name string; no methods.
/// </summary>
public class red_packet
{
    public int id;
    public string name;
}
