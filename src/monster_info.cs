/// <summary>
/// Single int id record with no logic.
/// </summary>
public class monster_info
{
    public int id;
}
