/// <summary>
/// Plain record of an id, name and two int limits, none range-checked.
/// </summary>
public class arena_info
{
    public int id;
    public string name;
    public int cpi_limit;
    public int num_limit;
}
