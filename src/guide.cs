/// <summary>
/// Plain record of an id, a desc and an int next; nothing follows or checks next.
/// </summary>
public class guide
{
    public int id;
    public string desc;
    public int next;
}
