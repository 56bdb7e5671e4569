public class vip
{
    public int level;
    public int league_war_life;
}
