public class league_position
{
    public string position;
    public string name;
}
