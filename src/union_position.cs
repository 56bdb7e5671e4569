/// <summary>
/// Holds one int position_id and no methods.
/// </summary>
public class union_position
{
    public int position_id;
}
