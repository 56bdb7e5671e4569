/// <summary>
/// Single int scout_level field with no behavior.
/// </summary>
public class scout_info
{
    public int scout_level;
}
