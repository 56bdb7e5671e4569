public class dungeon_play
{
    public int id;
}
