/// <summary>
/// Plain record with no logic; award and the model fields stay raw strings, type and monster_team
/// are ints.
/// </summary>
public class main_event
{
    public int id;
    public int type;
    public string event_des;
    public string complete_des;
    public string model_left;
    public string model;
    public int monster_team;
    public string award;
}
