/// <summary>
/// Plain record of an int id with name and res strings.
/// </summary>
public class union_tournament_reward
{
    public int id;
    public string name;
    public string res;
}
