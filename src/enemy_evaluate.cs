/// <summary>
/// Plain record of an id, a desc, and min and max rate ints whose order is not enforced.
/// </summary>
public class enemy_evaluate
{
    public int id;
    public int cpi_rate_min;
    public int cpi_rate_max;
    public string desc;
}
