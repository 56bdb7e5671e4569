/// <summary>
/// Carries one int id and nothing more.
/// </summary>
public class union_war_shop
{
    public int id;
}
