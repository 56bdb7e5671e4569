/// <summary>
/// Holds one int id and nothing more.
/// </summary>
public class hero_comment
{
    public int id;
}
