/// <summary>
/// Pairs an int level with a res string; no behavior.
/// </summary>
public class league_gift
{
    public int level;
    public string res;
}
