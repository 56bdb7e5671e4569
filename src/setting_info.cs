/// <summary>
/// Name and value pair, both strings; value is never parsed here.
/// </summary>
public class setting_info
{
    public string name;
    public string value;
}
