/// <summary>
/// Holds a single int req_num and no methods.
/// </summary>
public class hero_collect_count
{
    public int req_num;
}
