public class league_boss
{
    public int id;
}
