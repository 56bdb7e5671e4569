/// <summary>
/// Plain record of three strings and an int monster_id, without logic.
/// </summary>
public class fb_event
{
    public string event_des;
    public int monster_id;
    public string model_left;
    public string model;
}
