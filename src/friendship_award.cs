/// <summary>
/// Holds just an int id; defaults to zero.
/// </summary>
public class friendship_award
{
    public int id;
}
