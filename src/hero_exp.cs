/// <summary>
/// Pairs an int level with an int getExp; no logic.
/// </summary>
public class hero_exp
{
    public int level;
    public int getExp;
}
