/// <summary>
/// Plain record of an int id and a reward string, with no parsing.
/// </summary>
public class act_week_card_bonus
{
    public int id;
    public string reward;
}
