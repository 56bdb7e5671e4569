/// <summary>
/// Holds a single int id and no logic at all.
/// </summary>
public class act_level_gift
{
    public int id;
}
