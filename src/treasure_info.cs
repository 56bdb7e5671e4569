/// <summary>
/// Holds one int id and nothing else.
/// </summary>
public class treasure_info
{
    public int id;
}
