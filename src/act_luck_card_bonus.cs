/// <summary>
/// Plain record pairing two ints with a res string; no validation of any value.
/// </summary>
public class act_luck_card_bonus
{
    public int id;
    public int num;
    public string res;
}
