public class dungeon_event
{
    public int id;
}
