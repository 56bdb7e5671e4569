/// <summary>
/// Holds one int id; no methods or validation.
/// </summary>
public class buff_type
{
    public int id;
}
