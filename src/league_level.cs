/// <summary>
/// Single int level field with no behavior.
/// </summary>
public class league_level
{
    public int level;
}
