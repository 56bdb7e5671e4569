/// <summary>
/// Pairs an int num with a req string; no logic or checks.
/// </summary>
public class arena_box_pay
{
    public int num;
    public string req;
}
