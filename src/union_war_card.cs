/// <summary>
/// Plain record of two ints and four strings, with no logic or checks.
/// </summary>
public class union_war_card
{
    public int id;
    public string name;
    public string desc_1;
    public string desc_3;
    public string desc_4;
    public int category;
    public int effect_value;
}
