/// <summary>
/// Single-field record holding an int id; no methods or validation.
/// </summary>
public class act_bubble_up
{
    public int id;
}
