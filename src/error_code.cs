/// <summary>
/// Plain record whose id is a string rather than an int, paired with desc.
/// </summary>
public class error_code
{
    public string id;
    public string desc;
}
