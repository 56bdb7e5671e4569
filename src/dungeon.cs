/// <summary>
/// Plain record of an id, name, background and three stone_res strings, unchecked.
/// </summary>
public class dungeon
{
    public int id;
    public string name;
    public string background;
    public string stone_res_1;
    public string stone_res_2;
    public string stone_res_3;
}
