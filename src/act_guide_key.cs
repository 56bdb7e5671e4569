/// <summary>
/// Record of one int id; it defaults to zero and has no methods.
/// </summary>
public class act_guide_key
{
    public int id;
}
