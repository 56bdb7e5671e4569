/// <summary>
/// Plain record of an id, an active_point count and a reward string, without logic.
/// </summary>
public class act_active_box
{
    public int id;
    public int active_point;
    public string reward;
}
