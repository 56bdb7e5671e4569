public class league_war_city
{
    public int id;
}
