public class dungeon
{
    public int id;
}
