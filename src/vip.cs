public class vip
{
    public int level;
    public int vip_num;
    public string special_offer;
    public int dungeon_auto;
}
