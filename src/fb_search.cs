/// <summary>
/// Single int id record with no behavior.
/// </summary>
public class fb_search
{
    public int id;
}
