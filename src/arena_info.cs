public class arena_info
{
    public int id;
}
