/// <summary>
/// Plain record of four ints and a color string, without validation.
/// </summary>
public class new_equip_bonus
{
    public int id;
    public string color;
    public int effect_base;
    public int enhance;
    public int bonus_rate;
}
