/// <summary>
/// Plain record of three int fields and no methods.
/// </summary>
public class hero_awake_level
{
    public int id;
    public int appraise;
    public int weapon_type;
}
