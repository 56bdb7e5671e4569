/// <summary>
/// Holds one int level; defaults to zero.
/// </summary>
public class weapon_type_level
{
    public int level;
}
