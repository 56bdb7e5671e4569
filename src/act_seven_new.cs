/// <summary>
/// Record with one int id and no logic.
/// </summary>
public class act_seven_new
{
    public int id;
}
