/// <summary>
/// Holds an int num and an int level, without methods.
/// </summary>
public class hero_num
{
    public int num;
    public int level;
}
