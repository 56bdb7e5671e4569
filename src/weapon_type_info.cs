/// <summary>
/// Single int id record with no logic.
/// </summary>
public class weapon_type_info
{
    public int id;
}
