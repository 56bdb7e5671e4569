public class vip
{
    public int level;
    public int dungeon_auto;
}
