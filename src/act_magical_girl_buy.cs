/// <summary>
/// Plain record of an int num and three req strings, none checked or parsed.
/// </summary>
public class act_magical_girl_buy
{
    public int num;
    public string req_1;
    public string req_2;
    public string req_3;
}
