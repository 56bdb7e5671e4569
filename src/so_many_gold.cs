/// <summary>
/// Plain record of two ints and two reward strings, without logic.
/// </summary>
public class so_many_gold
{
    public int id;
    public int day;
    public string normal_reward;
    public string super_reward;
}
