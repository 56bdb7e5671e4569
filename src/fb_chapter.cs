/// <summary>
/// Holds one int id and nothing more.
/// </summary>
public class fb_chapter
{
    public int id;
}
