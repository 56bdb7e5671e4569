/// <summary>
/// Holds one int level field; no methods, defaults to zero.
/// </summary>
public class act_neko
{
    public int level;
}
