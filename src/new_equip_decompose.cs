/// <summary>
/// Holds only an int id, defaulting to zero.
/// </summary>
public class new_equip_decompose
{
    public int id;
}
