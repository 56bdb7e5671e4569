/// <summary>
/// Carries just an int chapter_id with no behavior.
/// </summary>
public class hero_collect_chapter
{
    public int chapter_id;
}
