public class act_magical_girl_buy
{
    public int num;
}
