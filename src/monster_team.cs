/// <summary>
/// Plain record of an int cpi and two strings, no methods.
/// </summary>
public class monster_team
{
    public int cpi;
    public string name;
    public string model;
}
