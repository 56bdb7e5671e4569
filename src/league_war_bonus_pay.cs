/// <summary>
/// Holds one int num and nothing else.
/// </summary>
public class league_war_bonus_pay
{
    public int num;
}
