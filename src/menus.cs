/// <summary>
/// Pairs a string id with an int level; no behavior.
/// </summary>
public class menus
{
    public string id;
    public int level;
}
