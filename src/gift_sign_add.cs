/// <summary>
/// Pairs an int num with a req string; nothing is parsed.
/// </summary>
public class gift_sign_add
{
    public int num;
    public string req;
}
