/// <summary>
/// Carries just an int id, with no behavior attached.
/// </summary>
public class act_guide
{
    public int id;
}
