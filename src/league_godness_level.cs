/// <summary>
/// Pairs an int level with an int exp; no methods.
/// </summary>
public class league_godness_level
{
    public int level;
    public int exp;
}
