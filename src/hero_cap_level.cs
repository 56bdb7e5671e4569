/// <summary>
/// Holds one int level; defaults to zero.
/// </summary>
public class hero_cap_level
{
    public int level;
}
