public class league_war_life
{
    public int num;
}
