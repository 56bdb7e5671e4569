/// <summary>
/// Single int id record with no methods.
/// </summary>
public class main_area
{
    public int id;
}
