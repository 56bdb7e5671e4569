/// <summary>
/// Single int id record with no logic.
/// </summary>
public class buff_info
{
    public int id;
}
