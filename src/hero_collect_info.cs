public class hero_collect_info
{
    public int id;
    public int chapter;
}
