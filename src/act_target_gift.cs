/// <summary>
/// Carries a single int id; nothing else is defined.
/// </summary>
public class act_target_gift
{
    public int id;
}
