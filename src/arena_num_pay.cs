/// <summary>
/// Holds an int num and a req string, with no behavior.
/// </summary>
public class arena_num_pay
{
    public int num;
    public string req;
}
