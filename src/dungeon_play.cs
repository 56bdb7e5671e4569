/// <summary>
/// Holds an int id and a cost string with no parsing.
/// </summary>
public class dungeon_play
{
    public int id;
    public string cost;
}
