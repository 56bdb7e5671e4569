public class summon_info
{
    public int id;
}
