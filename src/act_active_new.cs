/// <summary>
/// Holds only an int id with no behavior; it reads zero until assigned.
/// </summary>
public class act_active_new
{
    public int id;
}
