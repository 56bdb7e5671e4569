/// <summary>
/// Pairs an int id with a msg string; nothing more.
/// </summary>
public class loading_tips
{
    public int id;
    public string msg;
}
