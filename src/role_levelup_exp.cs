/// <summary>
/// Holds one int level; defaults to zero.
/// </summary>
public class role_levelup_exp
{
    public int level;
}
