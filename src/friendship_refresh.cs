/// <summary>
/// Single int id field with no logic.
/// </summary>
public class friendship_refresh
{
    public int id;
}
