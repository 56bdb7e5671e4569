/// <summary>
/// Single int level field with no behavior.
/// </summary>
public class union_level
{
    public int level;
}
