/// <summary>
/// Holds just an int day, which reads zero until set.
/// </summary>
public class act_seven_day
{
    public int day;
}
