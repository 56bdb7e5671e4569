public class league_donate
{
    public int id;
}
