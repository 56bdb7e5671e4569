public class league_war_glory
{
    public int id;
}
