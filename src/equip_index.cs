/// <summary>
/// Holds an int id and an int weapon_type; no methods.
/// </summary>
public class equip_index
{
    public int id;
    public int weapon_type;
}
