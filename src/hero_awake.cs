/// <summary>
/// Plain record of five ints with no behavior; unset fields read zero.
/// </summary>
public class hero_awake
{
    public int id;
    public int appraise;
    public int star_level;
    public int weapon_type;
    public int is_level_up;
}
