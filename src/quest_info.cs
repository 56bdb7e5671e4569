/// <summary>
/// Single int id field with no behavior.
/// </summary>
public class quest_info
{
    public int id;
}
