/// <summary>
/// Single int id record with no logic.
/// </summary>
public class treasure_formation
{
    public int id;
}
