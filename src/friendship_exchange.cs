/// <summary>
/// Carries one int id and no methods.
/// </summary>
public class friendship_exchange
{
    public int id;
}
