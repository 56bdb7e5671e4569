/// <summary>
/// Plain record with no logic; level_fit is a string while level_limit is an int.
/// </summary>
public class main
{
    public int id;
    public int area_id;
    public string site;
    public string level_fit;
    public int level_limit;
    public int small_icon;
}
