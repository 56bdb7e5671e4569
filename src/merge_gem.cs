/// <summary>
/// Holds one int source field and nothing else.
/// </summary>
public class merge_gem
{
    public int source;
}
