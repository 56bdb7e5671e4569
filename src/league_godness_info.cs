public class league_godness_info
{
    public int id;
}
