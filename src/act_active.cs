/// <summary>
/// Plain record with four public fields and no logic; unset ints read zero.
/// </summary>
public class act_active
{
    public int id;
    public string name;
    public int show_id;
    public int point;
}
