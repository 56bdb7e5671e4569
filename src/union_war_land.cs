/// <summary>
/// Holds an id, a name and an int star; no methods.
/// </summary>
public class union_war_land
{
    public int id;
    public string name;
    public int star;
}
