/// <summary>
/// Plain record of a rank, a name and two int counts; no logic.
/// </summary>
public class ladder
{
    public int ladder_rank;
    public string name;
    public int up_num;
    public int down_num;
}
