/// <summary>
/// Carries just an int id; defaults to zero.
/// </summary>
public class union_donate
{
    public int id;
}
