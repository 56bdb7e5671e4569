/// <summary>
/// Plain record of four ints with no behavior or range checks.
/// </summary>
public class hero_level_bonus
{
    public int id;
    public int level_req;
    public int num_req;
    public int bonus_rate;
}
