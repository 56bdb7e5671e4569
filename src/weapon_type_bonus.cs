/// <summary>
/// Holds one int id with no methods.
/// </summary>
public class weapon_type_bonus
{
    public int id;
}
