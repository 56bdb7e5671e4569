public class hero_num
{
    public int num;
}
