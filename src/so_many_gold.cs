public class so_many_gold
{
    public int id;
}
