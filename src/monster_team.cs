public class monster_team
{
    public int cpi;
}
