/// <summary>
/// Single int num record with no logic.
/// </summary>
public class league_war_cd_pay
{
    public int num;
}
