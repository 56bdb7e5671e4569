/// <summary>
/// Plain record of three ints and four guide strings, no logic.
/// </summary>
public class new_equip_guide
{
    public int id;
    public int step;
    public int type;
    public string guide_1;
    public string guide_2;
    public string guide_3;
    public string guide_extra;
}
