/// <summary>
/// Pairs an int id with a name string; no behavior.
/// </summary>
public class weapon_type_change
{
    public int id;
    public string name;
}
