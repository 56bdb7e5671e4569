/// <summary>
/// Plain record of two int ids and two raw strings, with no logic.
/// </summary>
public class league_boss
{
    public int id;
    public int monster_id;
    public string give_res;
    public string add_effect;
}
