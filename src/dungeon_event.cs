/// <summary>
/// Plain record with no logic; type, buff and monster_team are ints while item and the model fields
/// stay raw strings.
/// </summary>
public class dungeon_event
{
    public int id;
    public int type;
    public string item;
    public string icon;
    public int buff;
    public string model;
    public string model_left;
    public string event_des;
    public string done_des;
    public int monster_team;
}
