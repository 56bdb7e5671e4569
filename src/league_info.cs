public class league_info
{
    public int id;
}
