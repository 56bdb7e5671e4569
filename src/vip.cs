public class vip
{
    public int level;
}
