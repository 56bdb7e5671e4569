/// <summary>
/// Plain record of three int fields, no behavior.
/// </summary>
public class hero_upgrade
{
    public int id;
    public int hero_appraise;
    public int level;
}
